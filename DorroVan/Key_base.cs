/*
 * Wraps a WinForms Button as a preset key that holds one or two layers, each with an item number
 * and name, and redraws the button text whenever a number, display flag, divider or layer count
 * changes. The mouse's vertical position over the button picks the active layer: moving the mouse
 * updates Select_Lay, and dropping a ListViewItem onto the button uses the same top/bottom split.
 * A drop fills the chosen layer, and a click passes that layer's values to the caller's delegate.
 * Pressing Delete while the button has focus clears it after a confirmation dialog.
 */
using System;
using System.Windows.Forms;
using DorroVan.Entity;
using System.Drawing;

namespace DorroVan
{
    class Key_base
    {
        /// <summary>
        /// 键的代理
        /// </summary>
        private Delegate_Key_Click Key_Click_Out;
        /// <summary>
        /// 按键委托
        /// </summary>
        /// <param name="iTag">按键TAG值</param>
        public delegate void Delegate_Key_Click(int iTag, string PLUNo, string PLUName);
        /// <summary>
        /// 按键
        /// </summary>
        public Button Key = new Button();
        /// <summary>
        /// 按键的层数
        /// </summary>
        public int LayNum = 1;
        /// <summary>
        /// 当前选择按键的层数
        /// </summary>
        public int Select_Lay = 1;
        /// <summary>
        /// 第一层PLUNo
        /// </summary>
        private string _SPLUNo1;
        /// <summary>
        /// 第二层PLUNo
        /// </summary>
        private string _SPLUNo2;
        /// <summary>
        /// 分割字符
        /// </summary>
        private string _SplitSign = "-";
        /// <summary>
        /// 是否显示PLU名称
        /// </summary>
        private bool _PLUName_DisPlay = true;
        /// <summary>
        /// 是否显示PLUNo
        /// </summary>
        private bool _PLUNo_DisPlay = true;


        /// <summary>
        /// 预设按键类
        /// </summary>
        /// <param name="LayN">层数</param>
        /// <param name="KeyClick">代理</param>
        /// <param name="Tag">按键TAG值</param>
        public Key_base(int LayN, Delegate_Key_Click KeyClick, string Tag)
        {
            Key.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            Key.AllowDrop = true;
            Key.Visible = false;
            Key.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Key.Tag = Tag;
            // Any value other than 1 becomes 2, so a LayN of 0 or 5 still builds a two-layer key.
            if (LayN == 1)
            {
                LayNum = 1;
            }
            else
            {
                LayNum = 2;
            }
            Key_Click_Out = KeyClick;
            // Mouse movement sets the active layer, mouse leave resets it to 1, and mouse enter
            // gives the button focus so KeyDown can see Delete while the pointer is over it.
            Key.MouseMove += new MouseEventHandler(Key_MouseMove);
            Key.MouseLeave += new EventHandler(Key_MouseLeave);
            Key.MouseEnter += new EventHandler(Key_MouseEnter);
            Key.Click += new EventHandler(Key_Click);
            Key.KeyDown += new KeyEventHandler(Key_KeyDown);
            // These drag handlers only fire because AllowDrop was set to true above.
            Key.DragEnter += new DragEventHandler(Key_DragEnter);
            Key.DragDrop += new DragEventHandler(Key_DragDrop);
        }


        public bool PLUName_DisPlay
        {
            set
            {
                _PLUName_DisPlay = value;
                Key_refresh();
            }
            get
            {
                return _PLUName_DisPlay;
            }
        }

        public bool PLUNo_DisPlay
        {
            set
            {
                _PLUNo_DisPlay = value;
                Key_refresh();
            }
            get
            {
                return _PLUNo_DisPlay;
            }
        }

        /// <summary>
        /// 刷新按键字符串
        /// </summary>
        public void Key_refresh()
        {
            string sText1 = "";
            string sText2 = "";
            // Builds one text per layer from the display flags. With both flags on, a layer whose
            // number and name are both null yields just "\r", which Trim reduces to empty, so the
            // checks below treat it as blank.
            if (PLUName_DisPlay)
            {
                if (PLUNo_DisPlay)
                {
                    sText1 = this.SPLUNo1 + "\r" + this.SPLUName1;
                    sText2 = this.SPLUNo2 + "\r" + this.SPLUName2;
                }
                else
                {
                    sText1 = this.SPLUName1;
                    sText2 = this.SPLUName2;
                }
            }
            else if (PLUNo_DisPlay)
            {
                sText1 = this.SPLUNo1;
                sText2 = this.SPLUNo2;
            }
            else
            {
                sText1 = "";
                sText2 = "";
            }

            if (this.LayNum == 1)
            {
                Key.Text = sText1;
            }
            else if (this.LayNum == 2)
            {
                // With two layers the text is first layer, divider, second layer. An empty first
                // layer becomes " \r \r" and an empty second layer becomes "\r\r", which keeps the
                // divider in place. Example: No1 "101" and Name1 "Tea" with layer 2 empty and both
                // flags on gives "101\rTea\r-\r\r\r".
                if (string.IsNullOrEmpty(sText1) || sText1.Trim().Length == 0)
                {
                    this.Key.Text = " \r \r" + SplitSign + "\r";
                    if (string.IsNullOrEmpty(sText2) || sText2.Trim().Length == 0)
                    {
                        this.Key.Text += "\r\r";
                    }
                    else
                    {
                        this.Key.Text += sText2;
                    }
                }
                else
                {
                    this.Key.Text = sText1 + "\r" + SplitSign + "\r";
                    if (string.IsNullOrEmpty(sText2) || sText2.Trim().Length == 0)
                    {
                        this.Key.Text += "\r\r";
                    }
                    else
                    {
                        this.Key.Text += sText2;
                    }
                }
            }
        }
        /// <summary>
        /// 设置按键的大小和位置
        /// </summary>
        /// <param name="K_Width">按键Width</param>
        /// <param name="K_Height">按键Height</param>
        /// <param name="K_Left">按键Left</param>
        /// <param name="K_Top">按键Top</param>
        public void set_pos(int K_Width, int K_Height, int K_Left, int K_Top)
        {
            // Position is applied before size; the two calls touch different properties, so their
            // order does not change the result.
            set_pos(K_Left, K_Top);
            set_size(K_Width, K_Height);
        }
        /// <summary>
        /// 设置按键位置
        /// </summary>
        /// <param name="K_Left">按键Left</param>
        /// <param name="K_Top">按键Top</param>
        public void set_pos(int K_Left, int K_Top)
        {
            this.Key.Left = K_Left;
            this.Key.Top = K_Top;
        }
        /// <summary>
        /// 设置按键的大小
        /// </summary>
        /// <param name="K_Width">按键Width</param>
        /// <param name="K_Height">按键Height</param>
        public void set_size(int K_Width, int K_Height)
        {
            this.Key.Width = K_Width;
            this.Key.Height = K_Height;
        }

        public string SPLUNo1
        {
            set
            {
                // Only the number setters trigger a refresh; SPLUName1 and SPLUName2 are plain
                // fields, so a new name shows only after a number or flag is set.
                _SPLUNo1 = value;
                Key_refresh();
            }
            get
            {
                return _SPLUNo1;
            }
        }

        public string SPLUNo2
        {
            set
            {
                _SPLUNo2 = value;
                Key_refresh();
            }
            get
            {
                return _SPLUNo2;
            }
        }

        public string SKey_Value1;
        public string SKey_Value2;
        /// <summary>
        /// 根据鼠标的所处位置，设置相应的键值
        /// </summary>
        /// <param name="PLUNo">键值PLUNo</param>
        /// <param name="PLUName">键值PLUName</param>
        public void set_text_bymouse(string PLUNo, string PLUName)
        {
            // On a two-layer key, a Select_Lay other than 1 or 2 means no layer is written.
            if (1 == LayNum)
            {
                set_text(1, PLUNo, PLUName);
            }
            else if (2 == LayNum)
            {
                if (1 == Select_Lay)
                {
                    set_text(1, PLUNo, PLUName);
                }
                else if (2 == Select_Lay)
                {
                    set_text(2, PLUNo, PLUName);
                }
            }
        }
        /// <summary>
        /// 单层键值
        /// </summary>
        /// <param name="PLUNo">键值PLUNo</param>
        /// <param name="PLUName">键值PLUName</param>
        public void set_text(string PLUNo, string PLUName)
        {
            // The name is assigned before the number because only the SPLUNo1 setter refreshes,
            // and that refresh must already see the new name.
            SPLUName1 = PLUName;
            SPLUNo1 = PLUNo;
        }
        /// <summary>
        /// 多层键值
        /// </summary>
        /// <param name="LayN">层</param>
        /// <param name="PLUNo">键值PLUNo</param>
        /// <param name="PLUName">键值PLUName</param>
        public void set_text(int LayN, string PLUNo, string PLUName)
        {
            if (1 == LayN)
            {
                SPLUName1 = PLUName;
                SPLUNo1 = PLUNo;
            }
            else if (2 == LayN)
            {
                SPLUName2 = PLUName;
                SPLUNo2 = PLUNo;
            }
        }
        /// <summary>
        /// 设置分割字符
        /// </summary>
        /// <param name="split"></param>
        public void set_split(string split)
        {
            // Ignored on single-layer keys, where no divider is drawn.
            if (2 == LayNum)
            {
                SplitSign = split;
            }
        }
        /// <summary>
        /// 设置层数
        /// </summary>
        /// <param name="layN"></param>
        public void set_layer(int layN)
        {
            // Unlike the constructor, any value other than 1 or 2 is ignored here, and the current
            // layer count is kept.
            if (1 == layN || 2 == layN)
            {
                LayNum = layN;
                Key_refresh();
            }
        }

        public string SPLUName2;
        public string SPLUName1;
        /// <summary>
        /// 分割字符
        /// </summary>
        public string SplitSign
        {
            set
            {
                _SplitSign = value;
                Key_refresh();
            }
            get
            {
                return _SplitSign;
            }
        }
        public string get_PLU(int LayN)
        {
            // Returns "number,name" for layer 1 or 2, e.g. "101,Tea". It returns an empty string
            // when that layer's number is null or empty, or when LayN is any other value.
            string plu = "";
            if (LayN == 1)
            {
                if (!string.IsNullOrEmpty(SPLUNo1))
                {
                    plu = SPLUNo1 + "," + SPLUName1;
                }
            }
            else if (LayN == 2)
            {
                if (!string.IsNullOrEmpty(SPLUNo2))
                {
                    plu = SPLUNo2 + "," + SPLUName2;
                }
            }
            return plu;
        }
        /// <summary>
        /// 按键鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Key_MouseLeave(object sender, EventArgs e)
        {
            // Resetting to layer 1 means a click that arrives with no mouse movement over the
            // button targets the first layer.
            Select_Lay = 1;
        }
        /// <summary>
        /// 按键的鼠标移动
        /// </summary>
        public void Key_MouseMove(object sender, MouseEventArgs e)
        {
            // e.Y is relative to the button, so with Height 60 the split is 30: Y 31 selects layer
            // 2, and Y 30 selects layer 1.
            if (e.Y > Key.Height / 2)
            {
                Select_Lay = 2;
            }
            else
            {
                Select_Lay = 1;
            }
        }

        /// <summary>
        /// 按键拖拽进入
        /// </summary>
        public void Key_DragEnter(object sender, DragEventArgs e)
        {
            // The effect is set to Move only if a ListViewItem format is offered. Otherwise it
            // keeps its default, and the drop is refused.
            for (int i = e.Data.GetFormats().Length - 1; i >= 0; i--)
            {
                if (e.Data.GetFormats()[i].Equals("System.Windows.Forms.ListViewItem"))
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// 按键拖拽放下
        /// </summary>
        public void Key_DragDrop(object sender, DragEventArgs e)
        {
            ListViewItem DragItem = (ListViewItem)e.Data.GetData("System.Windows.Forms.ListViewItem");
            // e.Y is in screen coordinates. PointToScreen(Location) equals the client origin on
            // screen plus Location, so adding Location.Y back leaves the drop point relative to
            // the button's top. Example: client top at screen 300, Location.Y 50, e.Y 320 gives
            // sPoint.Y 350 and 320 + 50 - 350 = 20.
            Point sPoint = Key.PointToScreen(Key.Location);
            if (e.Y + Key.Location.Y - sPoint.Y <= Key.Height / 2)
            {
                Select_Lay = 1;
            }
            else
            {
                Select_Lay = 2;
            }
            // The dragged item's first subitem supplies the number and its second supplies the
            // name, so the item must have at least two subitems.
            set_text_bymouse(DragItem.SubItems[0].Text, DragItem.SubItems[1].Text);
        }

        /// <summary>
        /// 按键鼠标进入
        /// </summary>
        public void Key_MouseEnter(object sender, EventArgs e)
        {
            Key.Focus();
        }

        /// <summary>
        /// 按键点击
        /// </summary>
        public void Key_Click(object sender, EventArgs e)
        {
            if (1 == LayNum)
            {
                // Convert.ToInt16 returns 0 for a null Tag and throws for text that is not a
                // number or is outside the short range.
                Key_Click_Out(Convert.ToInt16(Key.Tag), SPLUNo1, SPLUName1);
            }
            else if (2 == LayNum)
            {
                if (1 == Select_Lay)
                {
                    Key_Click_Out(Convert.ToInt16(Key.Tag), SPLUNo1, SPLUName1);
                }
                else if (2 == Select_Lay)
                {
                    Key_Click_Out(Convert.ToInt16(Key.Tag), SPLUNo2, SPLUName2);
                }
            }
        }

        /// <summary>
        /// 按键按下
        /// </summary>
        public void Key_KeyDown(Object Sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // When neither layer has a number there is nothing to clear, so no confirmation is
                // shown.
                if (string.IsNullOrEmpty(SPLUNo1) && string.IsNullOrEmpty(SPLUNo2))
                {
                    return;
                }
                if (MessageBox.Show(Mul_Prompt.Mul_Utitly.GetPrompt("Str_DeleteConf"), Mul_Prompt.Mul_Utitly.GetPrompt("Str_Title"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Key_Clear();
                }
            }
        }
        /// <summary>
        /// 重置按键
        /// </summary>
        public void Key_Clear()
        {
            // Clearing goes through set_text, so the number setters refresh the button text. The
            // second layer is only touched on two-layer keys.
            set_text(1, "", "");
            if (2 == LayNum)
            {
                set_text(2, "", "");
            }
        }
    }
}
