/*
 * Shows a prompt with a title, a message and a multiline text box prefilled with a default value.
 * The caller reads DialogResult and NewString once the form hides. OK copies the text into
 * NewString; Cancel leaves it unchanged. Ctrl+Enter acts as OK, because a plain Enter only adds a
 * new line in the box.
 */
namespace RenveLix
{
    using System;
    using System.Windows.Forms;

    public class frmStringDialog : Form
    {
        /// <summary>
        /// Stays "" unless OK is clicked, so a cancelled dialog returns the empty string.
        /// </summary>
        public string NewString = "";
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lblQuery;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox tbContent;

        public frmStringDialog(string Message, string Title, string DefaultText = "")
        {
            this.InitializeComponent();
            this.Text = Title;
            this.lblQuery.Text = Message;
            this.tbContent.Text = DefaultText;

            // Focus is set in Shown rather than here because a control can only take focus once
            // the form is visible.
            this.Shown += this.FrmStringDialog_Shown;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.NewString = this.tbContent.Text;
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void FrmStringDialog_Shown(object sender, EventArgs e)
        {
            // Math.Max keeps the start at 0 for empty text; for "abc" (length 3) the start becomes
            // 2.
            this.tbContent.SelectionStart = Math.Max(0, this.tbContent.Text.Length - 1);
            this.tbContent.Focus();
        }

        private void frmStringDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see this key before the text box. Setting Handled stops the
            // Enter from also adding a new line to the text.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                this.btOK.PerformClick();
            }
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lblQuery = new System.Windows.Forms.Label();
            this.tbContent = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.btOK, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btCancel, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(213, 126);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(166, 33);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(3, 3);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "&OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(86, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lblQuery
            // 
            this.lblQuery.Location = new System.Drawing.Point(16, 13);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.Size = new System.Drawing.Size(363, 33);
            this.lblQuery.TabIndex = 1;
            this.lblQuery.Text = "X\r\nX";
            // 
            // tbContent
            // 
            this.tbContent.AcceptsReturn = true;
            this.tbContent.Location = new System.Drawing.Point(16, 49);
            this.tbContent.Multiline = true;
            this.tbContent.Name = "tbContent";
            this.tbContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbContent.Size = new System.Drawing.Size(363, 71);
            this.tbContent.TabIndex = 2;
            // 
            // frmStringDialog
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(391, 171);
            this.ControlBox = false;
            this.Controls.Add(this.tbContent);
            this.Controls.Add(this.lblQuery);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "frmStringDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmStringDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStringDialog_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
