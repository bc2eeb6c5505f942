using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// RichTextBox dont le texte se compose de morceaux de police et de couleur choisies.
    /// </summary>
    public class CustomRTB : RichTextBox
    {
        public enum ENUM_RTFColor { Black, Blue }

        /// <summary>
        /// Document RTF complet du texte donné ; la table des couleurs suit l'ordre d'ENUM_RTFColor.
        /// </summary>
        public static string GetFormattedRTF(string text, Font font, ENUM_RTFColor color)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252{\fonttbl{\f0 ").Append(font.Name).Append(";}}");
            rtf.Append(@"{\colortbl;\red0\green0\blue0;\red0\green0\blue255;}");
            rtf.AppendFormat(@"\f0\fs{0}\cf{1}{2} ", (int)(font.SizeInPoints * 2), (int)color + 1, font.Bold ? @"\b" : "");
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c > 127)
                    rtf.AppendFormat(@"\u{0}?", (int)c);
                else
                    rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }

        /// <summary>
        /// Ajoute le texte à la fin, dans la police et la couleur données.
        /// </summary>
        public void AppendText(string text, Font font, ENUM_RTFColor color)
        {
            int start = TextLength;
            AppendText(text);
            Select(start, text.Length);
            SelectionFont = font;
            SelectionColor = color == ENUM_RTFColor.Blue ? Color.Blue : Color.Black;
            Select(TextLength, 0);
        }
    }
}
