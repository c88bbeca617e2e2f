// Stand-in for DevExpress.Utils.VisualEffects.AdornerUIManager (DevExpress is not served here): visual effects only, holds nothing.
using System.ComponentModel;

namespace DevExpress.Utils.VisualEffects
{
    public class AdornerUIManager : Component, ISupportInitialize
    {
        public AdornerUIManager()
        {
        }

        public AdornerUIManager(IContainer container)
        {
            container?.Add(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
