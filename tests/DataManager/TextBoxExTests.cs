/*
 * Tests TextBoxEx input formats. Characters are fed one at a time through WndProc as window
 * messages, so the control's typing filter sees each key, rather than setting Text directly.
 * LoseFocus raises the focus-lost handler, which normalises the text. The boxes are added to a
 * shown form before typing so that their handles exist.
 */
using System;
using System.Windows.Forms;
using DataManager.DataWindows;
using Xunit;

namespace Tests.DataManager
{
    public class TextBoxExTests
    {
        /// <summary>
        /// Types characters as the window system delivers them and takes the focus away.
        /// </summary>
        private class TypedBox : TextBoxEx
        {
            public void Type(string text)
            {
                foreach (char c in text)
                {
                    // Each character is carried in the message's wParam. Handle must already
                    // exist, which is why the form is shown before any typing.
                    Message m = Message.Create(Handle, 0x0102, (IntPtr)c, IntPtr.Zero);
                    WndProc(ref m);
                }
            }

            public void LoseFocus()
            {
                OnLostFocus(EventArgs.Empty);
            }
        }

        private static TypedBox Box(Form form, TextBoxEx.InputFormat format)
        {
            TypedBox box = new TypedBox();
            box.Format = format;
            form.Controls.Add(box);
            return box;
        }

        [Fact]
        public void NumericFormatsFilterTypingAndNormaliseOnFocusLoss()
        {
            using (Form form = new Form())
            {
                TypedBox integer = Box(form, TextBoxEx.InputFormat.Integer);
                TypedBox decimalBox = Box(form, TextBoxEx.InputFormat.Decimal);
                TypedBox readOnly = Box(form, TextBoxEx.InputFormat.ReadOnly);
                form.Show();

                // The integer format drops the letter, the dot and a sign that is not at the
                // start, so "-0a07.5-" keeps "-0075". The leading zeros stay while typing and are
                // removed on focus loss, leaving "-75".
                integer.Type("-0a07.5-");
                Assert.Equal("-0075", integer.Text);
                integer.LoseFocus();
                Assert.Equal("-75", integer.Text);

                // The decimal format keeps the first dot and drops the second dot and the x,
                // giving "0012.50". Focus loss strips the leading zeros to give "12.50" but keeps
                // the trailing zero.
                decimalBox.Type("0012.5.0x");
                Assert.Equal("0012.50", decimalBox.Text);
                decimalBox.LoseFocus();
                Assert.Equal("12.50", decimalBox.Text);

                // No digit goes in front of the sign, and no second dot before the first.
                integer.Text = "-5";
                // The caret is set in front of the minus sign.
                integer.Select(0, 0);
                integer.Type("1");
                Assert.Equal("-5", integer.Text);
                decimalBox.Text = "1.5";
                decimalBox.Select(1, 0);
                decimalBox.Type(".");
                Assert.Equal("1.5", decimalBox.Text);

                // The ReadOnly format sets the box's ReadOnly property.
                Assert.True(readOnly.ReadOnly);
            }
        }
    }
}
