/*
 * A Windows Forms text box that limits what can be entered according to a chosen format. For
 * Integer and Decimal, WndProc screens each typed character and each paste before the base control
 * handles it, and OnLostFocus reparses the finished text, clearing it if parsing fails. Setting
 * Format also stores the regular expression that the paste check uses. The ReadOnly format makes
 * the box read-only, selects all of its text on entry or click, and lets Backspace or Delete wipe
 * it. Normal leaves the base TextBox behaviour unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace DataManager.DataWindows
{
    public class TextBoxEx : TextBox
    {
        public TextBoxEx()
        {
            InitializeComponent();
        }
        #region 相关事件处理方法
        /// <summary>
        /// A rejected character is not dropped: WParam is set to zero, so the base control receives
        /// character code zero. A rejected paste instead returns before base.WndProc, so no text is
        /// inserted.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_format == InputFormat.Integer || _format == InputFormat.Decimal)
            {
                if (m.Msg == WM_CHAR)
                {
                    int iKeyAsc = m.WParam.ToInt32(); //获取按键
                    // Both indexes are -1 when the character is absent, and they describe the text
                    // as it is before this key is applied.
                    int iDashIndex = this.Text.IndexOf('-');
                    int iDotIndex = this.Text.IndexOf('.');
                    // Copy, backspace, paste, cut and undo control codes pass through unchanged.
                    // Every key not listed falls to the default case and is blanked, so letters
                    // and spaces never reach the text.
                    switch (iKeyAsc)
                    {
                        case 0x03: //ctrl-c
                        case 0x08: //ctrl-h
                        case 0x16: //ctrl-v
                        case 0x18: //ctrl-x
                        case 0x1a://ctrl-z
                            break;
                        case 0x30://0-9
                        case 0x31:
                        case 0x32:
                        case 0x33:
                        case 0x34:
                        case 0x35:
                        case 0x36:
                        case 0x37:
                        case 0x38:
                        case 0x39:
                            // A digit is allowed only when no minus sign exists or the caret sits
                            // after it, so no digit can be typed in front of the sign.
                            if (iDashIndex == -1 || this.SelectionStart > iDashIndex)
                            {
                                break;
                            }
                            else
                            {
                                m.WParam = IntPtr.Zero; //清除消息
                            }
                            break;
                        case 0x2D://-
                            // A minus sign is accepted only at position zero when none exists yet;
                            // with one present, only a selection that covers it lets the key through.
                            if (iDashIndex == -1)
                            {
                                if (this.SelectionStart > 0)
                                    m.WParam = IntPtr.Zero;
                            }
                            else
                            {
                                // For example, with text "-5" and the caret at 0 and no selection,
                                // 0 + 0 <= 0 holds and the key is rejected. Selecting the dash
                                // (start 0, length 1) lets it through, so the new sign replaces
                                // the old one.
                                if (this.SelectionStart > iDashIndex || this.SelectionStart + this.SelectionLength <= iDashIndex)
                                    m.WParam = IntPtr.Zero;
                            }
                            break;
                        case 0x2E://.
                            if (this._format == InputFormat.Decimal)
                            {
                                // A dot passes when the text has none, or when the current
                                // selection covers the existing one and typing replaces it. With
                                // "1.5" and the caret at 3, a second dot is rejected.
                                if (iDotIndex == -1 || iDotIndex >= this.SelectionStart && iDotIndex < this.SelectionStart + this.SelectionLength)
                                    break;
                                m.WParam = IntPtr.Zero; //清除消息
                            }
                            else
                                m.WParam = IntPtr.Zero; //清除消息
                            break;
                        default:
                            m.WParam = IntPtr.Zero; //清除消息
                            break;
                    }
                }
                else if (m.Msg == WM_PASTE)
                {
                    IDataObject iData = Clipboard.GetDataObject();
                    if (iData.GetDataPresent(DataFormats.Text))
                    {
                        string str = (string)iData.GetData(DataFormats.Text);
                        // The pattern is checked against the text the paste would produce once
                        // merged with the existing value.
                        str = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, str);
                        // In Integer format, "-12" matches and "012" does not. In Decimal format,
                        // "0.0" matches through the 0?\.0+ branch.
                        if (!Regex.IsMatch(str, MatchStringFormat))
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    else
                    {
                        // Clipboard contents with no text format are refused entirely.
                        m.Result = IntPtr.Zero;
                        return;
                    }
                }
            }
            // 剪切等消息转到基类的事件处理方法
            base.WndProc(ref m);
        }
        #endregion

        #region 焦点离开事件
        /// <summary>
        /// Typed digits are not checked against the pattern, so the text is normalised here. In
        /// Integer format, "007" becomes "7". Text that fails to parse, such as a lone "-" or a
        /// value beyond the Int32 range, is cleared.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (string.IsNullOrEmpty(Text))
                return;
            if (_format == InputFormat.Integer)
            {
                try
                {
                    Text = Int32.Parse(Text).ToString();
                }
                catch
                {
                    Text = string.Empty;
                }
            }
            if (_format == InputFormat.Decimal)
            {
                try
                {
                    Text = decimal.Parse(Text).ToString();
                }
                catch
                {
                    Text = string.Empty;
                }
            }
        }
        #endregion
        protected override void OnEnter(EventArgs e)
        {
            if (_format == InputFormat.ReadOnly)
                this.SelectAll();
            base.OnEnter(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (_format == InputFormat.ReadOnly)
                this.SelectAll();
            base.OnClick(e);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // In ReadOnly format, Backspace or Delete empties both the displayed text and Tag,
            // even though direct editing is blocked.
            if (_format == InputFormat.ReadOnly)
            {
                if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Delete))
                {
                    this.Text = "";
                    this.Tag = null;
                }
            }
            base.OnKeyDown(e);
        }
        protected override bool IsInputKey(Keys keyData)
        {
            
            if (!TabStop)
            {
                // When TabStop is off, Tab and Shift+Tab are treated as input keys, so they reach
                // the control's key handlers instead of moving focus.
                if (keyData == Keys.Tab || keyData == (Keys.Shift | Keys.Tab))
                {
                    return true;
                }
            }
            return base.IsInputKey(keyData);
        }
        #region 成员
        /// <summary>
        /// 设计器资源
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        public enum InputFormat
        {
            Normal,
            Integer,
            Decimal,
            ReadOnly
        }
        /// <summary>
        /// A pattern is assigned only for Integer and Decimal. Because the paste check runs only in
        /// those two formats, it always uses the pattern of the current format.
        /// </summary>
        public InputFormat Format
        {
            get { return _format; }
            set
            {
                _format = value;
                if (value == InputFormat.Integer)
                    MatchStringFormat = @"^-?([1-9]\d*|0)$";
                else if (value == InputFormat.Decimal)
                    MatchStringFormat = @"^-?([1-9]\d*\.?\d*|0\.\d*[1-9]\d*|0?\.0+|0)$";
                else if (value == InputFormat.ReadOnly)
                    ReadOnly = true;
            }
        }
        private InputFormat _format;
        /// <summary>
        /// Stays empty until Format is set to Integer or Decimal, and only the paste check reads
        /// it.
        /// </summary>
        private string MatchStringFormat = string.Empty;
        private const int WM_CHAR = 0x0102;
        private const int WM_PASTE = 0x0302; //window消息常量
        #endregion
    }
}
