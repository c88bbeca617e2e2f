/*
 * A bare WinForms window whose constructor runs the designer setup. That setup builds a DevExpress
 * button editor and a standard button showing an image, adds the button to the form and sizes the
 * form, and Dispose releases the designer container.
 */
namespace Solrerex.MyType.TreeExcel
{
    public class Form1 : System.Windows.Forms.Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The shown setup never assigns components, so this check keeps Dispose from calling
            // into null; base.Dispose runs whether or not disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)buttonEdit1.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // buttonEdit1
            // 
            buttonEdit1.Location = new System.Drawing.Point(0, 0);
            buttonEdit1.Name = "buttonEdit1";
            buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            buttonEdit1.Size = new System.Drawing.Size(150, 28);
            buttonEdit1.TabIndex = 0;
            // 
            // button1
            // 
            button1.Image = Properties.Resources.New_32x32;
            button1.Location = new System.Drawing.Point(356, 130);
            button1.Margin = new System.Windows.Forms.Padding(2);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(71, 24);
            button1.TabIndex = 0;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 319);
            this.Controls.Add(button1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Form1";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)buttonEdit1.Properties).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private System.Windows.Forms.Button button1;
    }
}
