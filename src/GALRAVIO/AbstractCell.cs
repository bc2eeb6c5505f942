namespace GALRAVIO
{
    using Utils;
    using System.Drawing;
    using Data;
    using System.Windows.Forms;
    using Constants;

    /// <summary>
    /// Classe mère abstraite des cellules
    /// </summary>
    public abstract class AbstractCell
    {
        #region Constantes
        protected const int N = 3;
        #endregion

        #region Attributs
        /// <summary>
        /// Rectangle réel de la case
        /// </summary>
        protected Rectangle internalRect;
        /// <summary>
        /// Rectangle de la case
        /// </summary>
        protected Rectangle rect;
        /// <summary>
        /// Données de la case
        /// </summary>
        protected DataCell data;

        protected static Font numberFont = Constants.NUMBER_FONT;
        protected static Font candidateFont = Constants.CANDIDATE_FONT;
        protected static Font candidateSoluceStepFont = Constants.CANDIDATE_SOLUCE_STEP_FONT;
        protected static Font candidateCheckFont = Constants.CANDIDATE_CHECK_FONT;
        #endregion

        #region Constructeurs
        public AbstractCell()
        {
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Met à jour la taille de la case
        /// </summary>
        /// <param name="internalSize">taille interne de la case</param>
        /// <param name="size">taille de la case</param>
        public abstract void Update(Point location, Size internalSize, Size size, DataCell data);

        /// <summary>
        /// Dessine la case
        /// </summary>
        /// <param name="g"></param>
        protected abstract void Draw(Graphics g, DataCell data);

        /// <summary>
        /// Calcule la place prise par le candidat à l'affichage
        /// </summary>
        /// <param name="g">graphisme</param>
        /// <param name="cand">candidat</param>
        /// <returns>taille du candidat</returns>
        protected abstract SizeF GetCandidateSize(Graphics g, string cand);

        /// <summary>
        /// Met à jour la couleur de fond de la case
        /// </summary>
        public virtual void UpdateColor()
        {
        }
        #endregion

        public DataCell.ENUM_State State {
            get{
                    return this.data.State;
                }

        }

               /// <summary>
    /// Redessine la case
    /// </summary>
    /// <param name="g"></param>
        public void Redraw(Graphics g)
        {
            // Free cells have nothing to draw and are skipped.
            if (data.State != DataCell.ENUM_State.FREE)
            {
                this.Draw(g, data);
            }
        }
        /// <summary>
        /// Met à jour le point d'affichage du candidat pour 
        /// qu'il soit affiché en colonne
        /// </summary>
        /// <param name="g">graphisme</param>
        /// <param name="val">valeur du candidat à afficher </param>
        /// <param name="font">police d'affichage</param>
        /// <param name="point">en entrée : point de départ de l'affichage des candidats; en sortie, point d'affichage du candidat</param>
        protected void PlaceCandidate(Graphics g, byte val, Font font, ref PointF point)
        {
            // Candidates 1 to 9 go on a 3 by 3 grid: column (val-1)%3 and row (val-1)/3, so 5
            // lands in the middle and 7 at bottom left.
            string cand = val.ToString(); 
            int x = (val - 1) % N; 
            int y = (val - 1) / N;
            int correction = 0;
            SizeF size = this.GetCandidateSize(g, cand);
            
            // Three columns take four gaps, so the columns sit at 1/4, 2/4 and 3/4 of the inner
            // width; integer division drops any remainder.
            float spaceX = this.internalRect.Width / (N + 1);
            // The rows are spread over the inner height less half a glyph at top and bottom, with
            // two gaps between three rows.
            float spaceY = (this.internalRect.Bottom - size.Height / 2 - (this.internalRect.Top + size.Height / 2)) / (N - 1);
            
            // Bold glyphs are moved up one pixel.
            if (font.Style == FontStyle.Bold) 
                correction = 1;

            // X, like Y and the spacing, comes from the inner rect; the glyph is centred on its
            // column by taking off half its width.
            point.X = this.internalRect.Left + (x + 1) * spaceX - size.Width / 2;
            point.Y = this.internalRect.Top + y * spaceY - correction;
        }
    }
}
