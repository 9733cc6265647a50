using MarkLight.Views.UI;

namespace SydaVikEditor
{
    /// <summary>
    /// An editor view of which the scene holds one, reachable through Instance.
    /// </summary>
    public class ViewSingleton<T> : UIView where T : UIView
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            instance = this as T;
        }
    }
}
