using System.Windows.Forms;

namespace GALRAVIO
{
    /// <summary>
    /// Classe mère des panneaux des onglets du bas de la fenêtre principale.
    /// </summary>
    public abstract class AbstractBottomPanel : Panel
    {
    }
}
