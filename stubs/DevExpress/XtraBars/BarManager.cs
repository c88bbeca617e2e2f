// Stand-in for DevExpress.XtraBars.BarManager (DevExpress is not served here): the designer creates it; it holds its form.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public Form Form { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
