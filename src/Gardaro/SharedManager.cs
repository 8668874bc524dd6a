namespace Gardaro
{
    /// <summary>
    /// A manager with one shared instance, made on first use.
    /// </summary>
    public abstract class SharedManager<T> where T : SharedManager<T>, new()
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }
    }
}
