using System.Windows.Forms;
using Solrerex.Common.Controls.RibbonButtonMenu;
using Xunit;

namespace Solrerex.TreeExcel.Tests
{
    public class RibbonMenuButtonTests
    {
        [Fact]
        public void Click_OpensItsRibbonMenu_WhoseItemsWork()
        {
            Ui.Run(() =>
            {
                string chosen = null;
                RibbonMenu menu = new RibbonMenu();
                menu.Items.Add("复制", null, (s, e) => chosen = "复制");
                menu.Items.Add("粘贴", null, (s, e) => chosen = "粘贴");
                RibbonMenuButton button = new RibbonMenuButton { Text = "编辑", ContextMenuStrip = menu, Arrow = RibbonMenuButton.e_arrow.Normal };
                Form form = new Form();
                form.Controls.Add(button);
                form.Show();
                Ui.Click(button);
                // Pending messages are run so the menu is shown before it is checked.
                Ui.Pump();
                Assert.True(menu.Visible);
                // The menu opens below the button, at its left edge, in screen coordinates.
                Assert.Equal(button.PointToScreen(new System.Drawing.Point(0, button.Height)), menu.Location);
                menu.Items[1].PerformClick();
                Assert.Equal("粘贴", chosen);
            });
        }
    }
}
