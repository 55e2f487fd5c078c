namespace SysPreviewControls.UserControls
{
    partial class DetailItemView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tableLayoutPanelFields = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblSubject = new System.Windows.Forms.Label();
            this.m_txtSubject = new System.Windows.Forms.TextBox();
            this.m_toolStripAttachments = new System.Windows.Forms.ToolStrip();
            this.m_contextMenuAttachment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_richTextBoxBody = new System.Windows.Forms.RichTextBox();
            this.m_saveFileDialogAttachment = new System.Windows.Forms.SaveFileDialog();
            this.m_tableLayoutPanelFields.SuspendLayout();
            this.m_contextMenuAttachment.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelFields
            // 
            this.m_tableLayoutPanelFields.AutoSize = true;
            this.m_tableLayoutPanelFields.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_tableLayoutPanelFields.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_tableLayoutPanelFields.ColumnCount = 2;
            this.m_tableLayoutPanelFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.m_tableLayoutPanelFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanelFields.Controls.Add(this.m_lblSubject, 0, 0);
            this.m_tableLayoutPanelFields.Controls.Add(this.m_txtSubject, 1, 0);
            this.m_tableLayoutPanelFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_tableLayoutPanelFields.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanelFields.Name = "m_tableLayoutPanelFields";
            this.m_tableLayoutPanelFields.Padding = new System.Windows.Forms.Padding(6);
            this.m_tableLayoutPanelFields.RowCount = 1;
            this.m_tableLayoutPanelFields.Size = new System.Drawing.Size(400, 12);
            this.m_tableLayoutPanelFields.TabIndex = 0;
            // 
            // m_lblSubject
            // 
            this.m_lblSubject.AutoSize = true;
            this.m_lblSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSubject.Name = "m_lblSubject";
            this.m_lblSubject.Text = "Subject:";
            this.m_lblSubject.Visible = false;
            // 
            // m_txtSubject
            // 
            this.m_txtSubject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.m_txtSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtSubject.Name = "m_txtSubject";
            this.m_txtSubject.ReadOnly = true;
            this.m_txtSubject.TabStop = false;
            this.m_txtSubject.Visible = false;
            // 
            // m_toolStripAttachments
            // 
            this.m_toolStripAttachments.ContextMenuStrip = this.m_contextMenuAttachment;
            this.m_toolStripAttachments.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripAttachments.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_toolStripAttachments.Name = "m_toolStripAttachments";
            this.m_toolStripAttachments.TabIndex = 1;
            this.m_toolStripAttachments.Visible = false;
            // 
            // m_contextMenuAttachment
            // 
            this.m_contextMenuAttachment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemSave});
            this.m_contextMenuAttachment.Name = "m_contextMenuAttachment";
            this.m_contextMenuAttachment.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuAttachment_Opening);
            // 
            // m_toolStripMenuItemSave
            // 
            this.m_toolStripMenuItemSave.Name = "m_toolStripMenuItemSave";
            this.m_toolStripMenuItemSave.Text = "Save As...";
            this.m_toolStripMenuItemSave.Click += new System.EventHandler(this.m_toolStripMenuItemSave_Click);
            // 
            // m_richTextBoxBody
            // 
            this.m_richTextBoxBody.BackColor = System.Drawing.Color.White;
            this.m_richTextBoxBody.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_richTextBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richTextBoxBody.Name = "m_richTextBoxBody";
            this.m_richTextBoxBody.ReadOnly = true;
            this.m_richTextBoxBody.TabIndex = 2;
            this.m_richTextBoxBody.Text = "";
            // 
            // m_saveFileDialogAttachment
            // 
            this.m_saveFileDialogAttachment.Filter = "All files (*.*)|*.*";
            // 
            // DetailItemView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.m_richTextBoxBody);
            this.Controls.Add(this.m_toolStripAttachments);
            this.Controls.Add(this.m_tableLayoutPanelFields);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DetailItemView";
            this.Size = new System.Drawing.Size(400, 300);
            this.m_tableLayoutPanelFields.ResumeLayout(false);
            this.m_tableLayoutPanelFields.PerformLayout();
            this.m_contextMenuAttachment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelFields;
        protected System.Windows.Forms.RichTextBox m_richTextBoxBody;
        private System.Windows.Forms.Label m_lblSubject;
        private System.Windows.Forms.TextBox m_txtSubject;
        private System.Windows.Forms.ToolStrip m_toolStripAttachments;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuAttachment;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSave;
        private System.Windows.Forms.SaveFileDialog m_saveFileDialogAttachment;
    }
}
