// A small stand-in for the ArabicSupport library: ArabicFixer.Fix is plain code that puts
// right-to-left runs (Arabic, Hebrew) in display order by reversing them; it does no glyph shaping.
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string text)
		{
			if(string.IsNullOrEmpty(text)) return text;
			StringBuilder _result = new StringBuilder(text.Length);
			int i = 0;
			while(i < text.Length)
			{
				if(!isRightToLeft(text[i]))
				{
					_result.Append(text[i++]);
					continue;
				}
				int _end = i;
				while(_end < text.Length && (isRightToLeft(text[_end]) || (text[_end] == ' ' && _end + 1 < text.Length && isRightToLeft(text[_end + 1])))) _end++;
				for(int j = _end - 1; j >= i; j--) _result.Append(text[j]);
				i = _end;
			}
			return _result.ToString();
		}

		private static bool isRightToLeft(char c)
		{
			return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
		}
	}
}
