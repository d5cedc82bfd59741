// Stands in for the IDE host: the language model services of its IEC 61131-3 compiler.
using System.Globalization;

namespace _3S.ElreVia.Core.LanguageModel
{
	public interface ILanguageModelProvider
	{
		string GetLanguageModel();
	}

	public interface ILanguageModelProviderBuildPropertiesControl
	{
	}

	public enum TypeClass
	{
		LReal
	}

	public enum DisplayMode
	{
		EditorShort
	}

	public enum TokenType
	{
		Identifier
	}

	public interface IConverterToIEC
	{
		string GetReal(double d, TypeClass typeClass);
	}

	public interface IToken
	{
		string Text { get; }
	}

	public interface IScanner
	{
		int Match(TokenType type, bool bOption, out IToken token);
	}

	/// <summary>
	/// The options of the converter and the scanner change nothing in this stand-in.
	/// </summary>
	public class LanguageModelManager
	{
		public IConverterToIEC GetConverterToIEC(bool bOption1, bool bOption2, DisplayMode mode)
		{
			return new ConverterToIEC();
		}

		public IScanner CreateScanner(string stText, bool bOption1, bool bOption2, bool bOption3, bool bOption4)
		{
			return new Scanner(stText);
		}
	}

	/// <summary>
	/// Writes IEC real literals in the invariant culture: a point always, "1.0E-05" for 1E-05.
	/// </summary>
	internal class ConverterToIEC : IConverterToIEC
	{
		public string GetReal(double d, TypeClass typeClass)
		{
			string st = d.ToString("R", CultureInfo.InvariantCulture);
			if (st.IndexOf('.') >= 0)
				return st;
			int nExponent = st.IndexOf('E');
			return nExponent < 0 ? st + ".0" : st.Insert(nExponent, ".0");
		}
	}

	internal class Scanner : IScanner
	{
		private readonly string _stText;

		public Scanner(string stText)
		{
			_stText = stText;
		}

		/// <summary>
		/// Length of the identifier at the start of the text (a letter or underscore, then letters,
		/// digits and underscores), 0 where there is none.
		/// </summary>
		public int Match(TokenType type, bool bOption, out IToken token)
		{
			int n = 0;
			while (n < _stText.Length && (IsLetter(_stText[n]) || _stText[n] == '_' || (n > 0 && _stText[n] >= '0' && _stText[n] <= '9')))
				n++;
			token = n > 0 ? new Token(_stText.Substring(0, n)) : null;
			return n;
		}

		private static bool IsLetter(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		private class Token : IToken
		{
			public Token(string stText)
			{
				Text = stText;
			}

			public string Text { get; }
		}
	}
}
