/*
 * Keeps a numbered list of tappets in insertion order, with read, lookup, append and delete by
 * index or by reference. Appended tappets go to the end, with no sorting by X. An index out of
 * range gives null or false instead of throwing. Clone builds a new track with the same ID and a
 * clone of each tappet.
 */
using System.Collections;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{E5CF045E-99BA-4219-9FCD-9B2F6CA93566}")]
	[StorageVersion("3.3.0.0")]
	public class CAMTappetTrack : GenericObject2, ICAMTappetTrack
	{
		[DefaultSerialization("ID")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Copy)]
		private int _ID;
		[DefaultSerialization("Tappets")]
		[StorageVersion("3.3.0.0")]
		[DefaultDuplication(DuplicationMethod.Deep)]
		private ArrayList _Tappets = new ArrayList();

		public CAMTappetTrack(int iID)
		{
			_ID = iID;
		}

		#region ICAMTappetTrack Members

		public int ID
		{
			get { return _ID; }
		}

		public int NumberOfTappets
		{
			get { return _Tappets.Count; }
		}

		public ICAMTappet GetTappet(int n)
		{
			if (n < 0 || n >= _Tappets.Count) return null;
			return (ICAMTappet)_Tappets[n];
		}

		public int GetIndexOfTappet(ICAMTappet tp)
		{
			// Gives -1 when tp is not in this track.
			return _Tappets.IndexOf(tp);
		}

		public ICAMTappet AppendTappet(double X, CAMTappetActionType positivePass, CAMTappetActionType negativePass)
		{
			CAMTappet tp = new CAMTappet(X, positivePass, negativePass);
			_Tappets.Add(tp);
			return tp;
		}

		public bool DeleteTappet(int n)
		{
			if (n < 0 || n >= _Tappets.Count) return false;
			_Tappets.RemoveAt(n);
			return true;
		}

		public bool DeleteTappet(ICAMTappet tp)
		{
			// A tappet that is not in the track gives index -1, which the index overload rejects
			// by returning false.
			return DeleteTappet(GetIndexOfTappet(tp));
		}

		#endregion ICAMTappetTrack Members

		#region ICloneable Members

		public override object Clone()
		{
			// A new track gets its own ArrayList, so adding or deleting tappets on the copy leaves
			// the source's list unchanged.
			CAMTappetTrack dst = new CAMTappetTrack(_ID);
			// Only AppendTappet adds to the list here, and it adds only CAMTappet objects, which
			// is what this cast relies on.
			foreach (CAMTappet tp in _Tappets)
			{
				dst._Tappets.Add(tp.Clone());
			}
			dst.AfterClone();
			return dst;
		}

		#endregion ICloneable Members
	}
}
