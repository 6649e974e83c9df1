/*
 * Prepares right-to-left text line by line. The three-argument Fix first returns HindiFixer's
 * result if that differs from the input. Otherwise it stores its options in static fields of
 * RTLFixerTool and passes each line to FixLine, rejoining the lines with the platform newline. The
 * two-argument overload keeps cased words as they are and sends the runs between them through that
 * path.
 */
namespace I2.Loc
{
	public class RTLFixer
	{
		//---[ Arabic ]---------------------

		public static string Fix (string str)
		{
			return Fix(str, false, true);
		}

		public static string Fix( string str, bool rtl )
		{
			if (rtl)
				return Fix(str);

			string[] words = str.Split(' ');
			string finalText = string.Empty;
			string LTRtext = string.Empty;
			foreach ( string w in words )
			{
				// A word counts as cased when its middle character, once lowercased, is a
				// lowercase letter; for "abc" that is 'b', while uncased scripts fail.
				if (w.Length > 0 && char.IsLower(w.ToLower()[w.Length/2]))
				{
					finalText += Fix(LTRtext) +w+" ";
					LTRtext = string.Empty;
				}
				else
				{
					LTRtext += w +" ";
				}
			}

			if ( LTRtext!=string.Empty )
				finalText += Fix(LTRtext);
			
			return finalText;
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			string HindiHack = HindiFixer.Fix(str);
			if (HindiHack != str)
				return HindiHack;

			RTLFixerTool.showTashkeel = showTashkeel;
			RTLFixerTool.useHinduNumbers = useHinduNumbers;

			// Bare newlines are converted first so the split below sees each break.
			if (str.Contains("\n"))
				str = str.Replace("\n", System.Environment.NewLine);

			if (str.Contains(System.Environment.NewLine))
			{
				string[] stringSeparators = new string[] { System.Environment.NewLine };
				string[] lines = str.Split(stringSeparators, System.StringSplitOptions.None);
				if (lines.Length == 0)
				{
					return RTLFixerTool.FixLine(str);
				}
				else if (lines.Length == 1)
				{
					return RTLFixerTool.FixLine(str);
				}
				else
				{
					string txtResult = RTLFixerTool.FixLine(lines[0]);
					if (lines.Length > 1)
					{
						for (int l = 1, n = lines.Length; l < n; l++)
						{
							txtResult += System.Environment.NewLine + RTLFixerTool.FixLine(lines[l]);
						}
					}
					return txtResult;
				}
			}
			else
				return RTLFixerTool.FixLine(str);
		}
	}
}
