/*
 * Describes a message category with the display text "Cam" and no icon, and exposes a shared
 * instance through a static property.
 */
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using System.Windows.Forms;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{DE128929-86DD-4c5e-82C8-09AA2F3D8ABE}")]
	public class CAMMessageCategory: IMessageCategory
	{
		static CAMMessageCategory s_instance;
		
		public static CAMMessageCategory Instance
		{
			get 
			{
				// The instance is built on first access, and later calls return the same one.
				if (s_instance == null)
				{
					s_instance = new CAMMessageCategory();
				}
				return s_instance;
			}
		}
		
		#region IMessageCategory Members

		public string Text
		{
			get 
			{ 
				return "Cam"; 
			}
		}

		public System.Drawing.Icon Icon
		{
			// Null here means this category supplies no icon.
			get { return null; }
		}

		#endregion
	}
	}
