namespace Utils
{
    /// <summary>
    /// Objet observable : ses observateurs s'abonnent à ThrowEvent et sont prévenus de façon
    /// synchrone à chaque appel de SetChanged.
    /// </summary>
    public class Observable
    {
        public delegate void ObserverHandler(Observable observable, object arg);

        /// <summary>
        /// Hors de la sérialisation : les grilles écrivent elles-mêmes leurs champs.
        /// </summary>
        [field: System.NonSerialized]
        public event ObserverHandler ThrowEvent;

        /// <summary>
        /// Prévient les observateurs sans argument (null).
        /// </summary>
        public void SetChanged()
        {
            SetChanged(null);
        }

        public void SetChanged(object arg)
        {
            ObserverHandler handler = ThrowEvent;
            if (handler != null)
                handler(this, arg);
        }
    }
}
