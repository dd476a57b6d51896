/*
 * ItemControl is a property-list row: a label docked on the left and one value editor on the
 * right, which is a text box, a drop-down list or a picture-box toggle, chosen by Type. Setting
 * Type runs DisplayType so that only the matching editor is visible, then raises TypeChanged.
 * ItemValue always reads and writes a string through GetValue and SetValue, which map the toggle
 * to "1" or "0". The toggle's state lives only in which image the picture box shows, so SetImages
 * must be called before Check is used. ItemCheckChanged is raised both by the toggle and by list
 * selection changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraviTix
{
    /// <summary>
    /// 속성 리스트의 항목
    /// </summary>
    public partial class ItemControl : UserControl
    {
        /// <summary>
        /// 항목 타입
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// Each value picks which child editor DisplayType shows and how GetValue and SetValue
            /// convert the string value.
            /// </summary>
            Text,               //Textbox 형태
            List,               //Combobox 형태
            Check               //Checkbox 형태
        }

        //내부변수
        private Types TypeValue;            //항목 타입
        /// <summary>
        /// Applies only to the value editors; the label's colour follows the control's ForeColor
        /// through ItemControl_ForeColorChanged.
        /// </summary>
        private Color itemForeColor = Color.Black;
        /// <summary>
        /// Backing flag for ItemInable, which enables or disables all three editors at once, unlike
        /// ReadOnly, which touches only the current type's editor.
        /// </summary>
        private bool itemEnable = true;
        /// <summary>
        /// Both stay null until SetImages runs; Check compares the displayed image against imgON by
        /// reference.
        /// </summary>
        private Image imgON;
        private Image imgOFF;

        /// <summary>
        /// 타입 변경 이벤트
        /// </summary>
        public event Action TypeChanged;
        /// <summary>
        /// 체크박스 상태 변경 이벤트
        /// </summary>
        public event Action ItemCheckChanged;


        /// <summary>
        /// 초기화
        /// </summary>
        public ItemControl()
        {
            InitializeComponent();

            // Assigned to the field rather than through Type, so DisplayType and TypeChanged do
            // not run here; the designer already shows only the text box, which matches Text.
            TypeValue = Types.Text;
        }

        /// <summary>
        /// 항목 타입
        /// </summary>
        public Types Type
        {
            get { return this.TypeValue; }
            set 
            {
                // Every assignment, even of the current value, reruns DisplayType and raises
                // TypeChanged.
                TypeValue = value;
                TypeListChanged(); 
            }
        }

        /// <summary>
        /// 항목 타입 변경
        /// </summary>
        protected void TypeListChanged()
        {
            //내부 이벤트
            Action oInnerEvent = TypeChanged;

            //항목에 따른 디스플레이 설정
            this.DisplayType();

            //외부 이벤트
            oInnerEvent?.Invoke();
        }
        /// <summary>
        /// 체크박스 상태 변경
        /// </summary>
        protected void CheckChanged()
        {            
            // No arguments are passed, so a subscriber cannot tell whether a toggle or a list
            // selection raised it.
            ItemCheckChanged?.Invoke();
        }

        /// <summary>
        /// 읽기 전용
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // The flag lives on the editor of the current type, so it does not carry across a
                // type change: ReadOnly = true while Text, then Type = List, leaves the combo box
                // enabled and ReadOnly then returns false.
                switch(this.TypeValue)
                {
                    case Types.Text:
                        return this.txtValue.ReadOnly;
                    case Types.List:
                        return !this.cmbValue.Enabled;
                    case Types.Check:
                        return !this.pctValue.Enabled;
                    // Reached only for an integer cast to Types outside the three named values;
                    // the setter ignores such values.
                    default:
                        return this.txtValue.ReadOnly;
                }
            }
            set
            {
                switch(this.TypeValue)
                {
                    case Types.Text:
                        this.txtValue.ReadOnly = value;
                        break;
                    case Types.List:
                        this.cmbValue.Enabled = !value;
                        break;
                    case Types.Check:
                        this.pctValue.Enabled = !value;
                        break;
                }
            }
        }

        /// <summary>
        /// 항목 텍스트
        /// </summary>
        public string ItemText
        {
            get { return this.lblItemText.Text; }
            set { this.lblItemText.Text = value; }
        }

        /// <summary>
        /// 항목 값
        /// </summary>
        public string ItemValue
        {
            get { return this.GetValue(); }
            set { this.SetValue(value); }
        }

        /// <summary>
        /// 체크 상태
        /// </summary>
        public bool Check
        {
            get
            {
                // Reference comparison: before SetImages, imgON is null while the designer image
                // is not, so this returns false.
                if(this.pctValue.Image == this.imgON)
                    return true;

                return false;
            }
            set 
            {
                // The setter raises ItemCheckChanged on every assignment, even when the state does
                // not change.
                if(value == true)
                    this.pctValue.Image = this.imgON;
                else
                    this.pctValue.Image = this.imgOFF;

                this.pctValue.SizeMode = PictureBoxSizeMode.CenterImage;

                this.CheckChanged();
            }
        }

        /// <summary>
        /// ON/OFF 이미지 설정
        /// </summary>
        /// <param name="on">ON 일 때 이미지</param>
        /// <param name="off">OFF 일 때 이미지</param>
        public void SetImages(Image on, Image off)
        {
            this.imgON = on;
            this.imgOFF = off;

            // Resets the toggle to off by assigning the image directly, so unlike the Check setter
            // it raises no ItemCheckChanged.
            this.pctValue.Image = this.imgOFF;
        }

        /// <summary>
        /// 항목 글자 색
        /// </summary>
        public Color ItemForeColor
        {
            get { return this.itemForeColor; }
            set 
            {
                this.itemForeColor = value;

                this.txtValue.ForeColor = this.itemForeColor;
                this.cmbValue.ForeColor = this.itemForeColor;
            }
        }

        /// <summary>
        /// 항목 활성화 여부
        /// </summary>
        public bool ItemInable
        {
            get { return this.itemEnable; }
            set 
            {
                this.itemEnable = value;

                // Written for all three editors whatever the type, so for List and Check this
                // overrides any earlier ReadOnly setting.
                this.txtValue.Enabled = value;
                this.cmbValue.Enabled = value;
                this.pctValue.Enabled = value;
            }
        }

        /// <summary>
        /// 항목 컬렉션
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            // Returns the combo box's live collection, which the designer fills with the eight
            // entries "1" to "8"; callers wanting other options must clear it first.
            get { return this.cmbValue.Items; }
        }

        //
        //내부 함수
        //

        /// <summary>
        /// 항목 값 설정
        /// </summary>
        /// <param name="_val">값</param>
        private void SetValue(string _val)
        {
            switch(this.TypeValue)
            {
                //Textbox
                case Types.Text : 
                    this.txtValue.Text = _val;
                    break;
                //Combobox
                case Types.List : 
                    // The list uses DropDownList style, so the value is matched by item text
                    // rather than by index.
                    this.cmbValue.Text = _val;
                    break;
                //Checkbox
                case Types.Check : 
                    // Only the exact string "1" checks the toggle; "true", null, "0" and any other
                    // text uncheck it, and each call raises ItemCheckChanged through Check.
                    if(_val == "1")
                        this.Check = true;
                    else
                        this.Check = false;
                    break;
            }
        }

        /// <summary>
        /// 항목 값 반환
        /// </summary>
        /// <returns>항목 값</returns>
        private string GetValue()
        {
            // An undefined type value falls through the switch and returns this empty string.
            string sVal = "";
            switch(this.TypeValue)
            {
                //Textbox
                case Types.Text :
                    sVal = this.txtValue.Text;
                    break;
                //Combobox
                case Types.List :
                    sVal = this.cmbValue.Text;
                    break;
                //Checkbox
                case Types.Check :
                    // Produces "1" or "0", which SetValue reads back to the same state.
                    if(this.Check == true)
                        sVal = "1";
                    else
                        sVal = "0";
                    break;
            }

            return sVal;
        }
   
        /// <summary>
        /// 항목 타입에 따른 디스플레이 설정
        /// </summary>
        private void DisplayType()
        {
            // An undefined type value matches no case and leaves every editor's visibility as it
            // was.
            switch(this.TypeValue)
            {
                //Textbox
                case Types.Text : 
                    this.txtValue.Visible = true;
                    this.cmbValue.Visible = false;
                    this.pctValue.Visible = false;

                    break;
                //Combobox
                case Types.List : 
                    this.txtValue.Visible = false;
                    this.cmbValue.Visible = true;
                    this.pctValue.Visible = false;

                    break;
                //Checkbox
                case Types.Check :
                    this.txtValue.Visible = false;
                    this.cmbValue.Visible = false;
                    this.pctValue.Visible = true;

                    break;
            }
        }

        /// <summary>
        /// 배경색 변경 이벤트
        /// </summary>
        /// <param name="sender">이벤트 오브젝트</param>
        /// <param name="e">이벤트 핸들러</param>
        private void ItemControl_BackColorChanged(object sender, EventArgs e)
        {
            // Keeps the text box and combo box the same colour as the row.
            this.txtValue.BackColor = this.BackColor;
            this.cmbValue.BackColor = this.BackColor;
        }

        /// <summary>
        /// 컨트롤 크기 변경 이벤트
        /// </summary>
        /// <param name="sender">이벤트 오브젝트</param>
        /// <param name="e">이벤트 핸들러</param>
        private void ItemControl_Resize(object sender, EventArgs e)
        {
            // Layout runs only on resize, so a type change takes effect on the next resize.
            // Example with the designer size 275 x 52 and a text box 13 high: the label is 137
            // wide, and the text box is 137 wide at left 137 and top (52 - 13) / 2 = 19.
            this.lblItemText.Width = this.Size.Width / 2;

            switch(this.TypeValue)
            {
                case Types.Text :
                    this.txtValue.Width = this.Size.Width / 2;
                    this.txtValue.Left = this.Size.Width / 2;
                    this.txtValue.Top = (this.Height - this.txtValue.Height) / 2;
                    break;
                case Types.List :
                    // The combo box is docked right, so only its width is set; the Check case
                    // keeps the picture box's designer width.
                    this.cmbValue.Width = this.Size.Width / 2;
                    break;
                case Types.Check :

                    break;
            }
        }

        /// <summary>
        /// 항목 그리기 이벤트
        /// </summary>
        /// <param name="sender">이벤트 오브젝트</param>
        /// <param name="e">이벤트 핸들러</param>
        private void cmbValue_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Needed because DrawMode is OwnerDrawFixed; items are drawn right-aligned and
            // vertically centred.
            var comboBox = sender as ComboBox;
 
            if (comboBox != null)
            {
                e.DrawBackground();
 
                // A negative index means no item, so only the background is drawn.
                if (e.Index >= 0)
                {
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Far;
 
                    // Kept in its own variable so that only this brush is disposed;
                    // SystemBrushes.HighlightText is a shared system brush and must not be
                    // disposed.
                    Brush brushItem = new SolidBrush(comboBox.ForeColor);
                    Brush brushForeground = brushItem;
 
                    // if ComboBoxItem is selected
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        brushForeground = SystemBrushes.HighlightText;
                    }
 
                    e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brushForeground, e.Bounds, stringFormat);
                    brushItem.Dispose();
                    stringFormat.Dispose();
                }
            }
        }
        private void lblItemText_Click(object sender, EventArgs e)
        {
        }

        private void cmbValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lblItemText.Focus();

            // List rows report selection changes through the same event that toggle rows use.
            this.CheckChanged();
        }

        private void cmbValue_DropDownClosed(object sender, EventArgs e)
        {

        }

        private void pctValue_Click(object sender, EventArgs e)
        {
            // Going through the Check setter flips the image and raises ItemCheckChanged; clicks
            // arrive only while the picture box is enabled.
            this.Check = (this.Check) ? false : true;

            if(this.Check == true)
                this.pctValue.Image = this.imgON;
            else
                this.pctValue.Image = this.imgOFF;
        }

        private void cmbValue_Resize(object sender, EventArgs e)
        {
            // Ties the list item height to the row height minus 2 pixels, so 52 gives 50; the
            // guard keeps the value positive when the row is 2 pixels high or less.
            if (this.Height - 2 > 0)
                this.cmbValue.ItemHeight = this.Height - 2;
        }

        private void ItemControl_ForeColorChanged(object sender, EventArgs e)
        {
            // Only the label follows ForeColor; the editors use ItemForeColor.
            this.lblItemText.ForeColor = this.ForeColor;
        }

        private void txtValue_Resize(object sender, EventArgs e)
        {
            // A resize of the text box is raised to the parent as a Click on this control.
            this.OnClick(e);
        }

        private void lblItemText_DoubleClick(object sender, EventArgs e)
        {
            // Wired to both the label and the text box, so a double-click on either reaches the
            // parent as a DoubleClick on the row.
            this.OnDoubleClick(e);
        }
    }
}
