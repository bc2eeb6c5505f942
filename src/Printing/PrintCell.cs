using System.Drawing;
using Data;
using GALRAVIO;

namespace Printing
{
    /// <summary>
    /// Cellule de la grille à imprimer : le chiffre en noir centré dans la case, ou les candidats
    /// placés comme à l'écran. Ses polices suivent la taille de la case.
    /// </summary>
    public class PrintCell : AbstractCell
    {
        private Font printNumberFont;
        private Font printCandidateFont;

        public override void Update(Point location, Size internalSize, Size size, DataCell data)
        {
            internalRect = new Rectangle(location, internalSize);
            rect = new Rectangle(location, size);
            this.data = data;

            // le chiffre prend les trois cinquièmes de la hauteur, un candidat le quart
            printNumberFont = new Font(numberFont.FontFamily, rect.Height * 0.6f, GraphicsUnit.World);
            printCandidateFont = new Font(candidateFont.FontFamily, rect.Height / 4f, GraphicsUnit.World);
        }

        protected override void Draw(Graphics g, DataCell data)
        {
            if (data.State == DataCell.ENUM_State.CANDIDATE)
            {
                foreach (byte b in data.Candidates)
                {
                    PointF loc = new PointF();
                    PlaceCandidate(g, b, printCandidateFont, ref loc);
                    g.DrawString(b.ToString(), printCandidateFont, Brushes.Black, loc);
                }
            }
            else
            {
                string number = data.Value.ToString();
                SizeF size = g.MeasureString(number, printNumberFont);
                g.DrawString(number, printNumberFont, Brushes.Black,
                             rect.Left + (rect.Width - size.Width) / 2,
                             rect.Top + (rect.Height - size.Height) / 2);
            }
        }

        protected override SizeF GetCandidateSize(Graphics g, string cand)
        {
            return g.MeasureString(cand, printCandidateFont);
        }
    }
}
