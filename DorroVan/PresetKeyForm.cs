using System.Collections.Generic;
using System.Windows.Forms;
using DorroVan.Entity;

namespace DorroVan
{
    /// <summary>
    /// 预设键窗口：左边为PLU清单，右边为3行4列的双层按键
    /// </summary>
    public class PresetKeyForm : Form
    {
        public ListView PLUListView = new ListView();
        public Label KeyInfo = new Label();
        internal List<Key_base> KeyList = new List<Key_base>();

        public PresetKeyForm(string PLUFileName)
        {
            this.Text = Mul_Prompt.Mul_Utitly.GetPrompt("Str_Title");
            this.ClientSize = new System.Drawing.Size(740, 380);
            PLUListView.View = View.Details;
            PLUListView.FullRowSelect = true;
            PLUListView.SetBounds(10, 10, 240, 320);
            PLUListView.Columns.Add(Mul_Prompt.Mul_Utitly.GetPrompt("Str_Code"), 80);
            PLUListView.Columns.Add(Mul_Prompt.Mul_Utitly.GetPrompt("Str_Name"), 140);
            foreach (Entity.PLUNode node in new TxtPLUList(PLUFileName).LoadPLUList())
            {
                PLUListView.Items.Add(new ListViewItem(new string[] { node.PLUNo, node.PLUName }));
            }
            PLUListView.ItemDrag += new ItemDragEventHandler(PLUListView_ItemDrag);
            this.Controls.Add(PLUListView);

            for (int i = 0; i < 12; i++)
            {
                Key_base key = new Key_base(2, new Key_base.Delegate_Key_Click(Key_Click), (i + 1).ToString());
                key.set_pos(110, 100, 260 + i % 4 * 118, 10 + i / 4 * 110);
                key.Key_refresh();
                key.Key.Visible = true;
                this.Controls.Add(key.Key);
                KeyList.Add(key);
            }
            KeyInfo.SetBounds(10, 345, 720, 25);
            this.Controls.Add(KeyInfo);
        }

        /// <summary>
        /// 拖动PLU清单项，放到按键上
        /// </summary>
        private void PLUListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            PLUListView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// 显示所点按键的TAG值与PLU
        /// </summary>
        private void Key_Click(int iTag, string PLUNo, string PLUName)
        {
            KeyInfo.Text = iTag + ": " + PLUNo + "," + PLUName;
        }
    }
}
