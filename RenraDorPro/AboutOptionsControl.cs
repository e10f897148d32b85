/*
 * Shows the product's About panel: the license and product information, a trial-license warning,
 * clickable links, and a button that starts registration. The constructor fills the text boxes
 * from a proxy manager that is fetched by name when the control is created. It then attaches three
 * link regions to the link label by character offset. When a link is clicked, its stored data is
 * handed to the shell, and the register button passes control to a static registration routine.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.renrador.plugin
{
	public class AboutOptionsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Back-reference to the owning options page, assigned by that page when it builds this
		/// control; only a setter exists.
		/// </summary>
		private AboutOptionsPage optionsPage;
		public AboutOptionsPage OptionsPage
		{
			set 
			{
				this.optionsPage = value;
			}
		}

        /// <summary>
        /// Resolved when the field is initialized, before the constructor body runs, so it is ready
        /// for the info text and the trial check.
        /// </summary>
        private com.renrador.jnbproxy.proxym.ProxyManager proxyManager = 
            com.renrador.jnbproxy.proxym.ProxyMFactory.getInstance("PProxyManager");
		
        public AboutOptionsControl()
		{
			// Must run first: the text boxes and link label assigned below are created here, and
			// touching them earlier would throw NullReferenceException.
			InitializeComponent();
            this.aboutText.Text = this.getAboutTextString();
            if (this.proxyManager.isTrial())
            {
                this.evalWarning.Text = 
                    "A trial license is for evaluation purposes only.\r\n" +
                    "You must purchase a commercial license\r\nbefore generating proxies for production use.";
            }
            else
            {
                // Clearing the warning leaves the borderless box showing nothing for a non-trial
                // license.
                this.evalWarning.Text = "";
            }
            // Each Links.Add(start, length, data) indexes into the label text set in
            // InitializeComponent. "View the License Agreement." is 27 characters, giving 0/27.
            // Adding the CRLF pair and "See " (31 + 4) gives 35, and the web address is 16
            // characters long. The support address starts at 114 and is 20 characters long. If
            // that text changes, these offsets must change too. If the environment variable is
            // unset, the concatenation yields only the relative path.
            this.linkLabel1.Links.Add(0, 27, System.Environment.GetEnvironmentVariable("JNBPLUGIN_PATH_40") + @"..\docs\RenraDorPro Software License Agreement.txt");
            this.linkLabel1.Links.Add(35, 16, "http://www.renrador.com");
            this.linkLabel1.Links.Add(114, 20, "mailto:support@renrador.com");
        }

        /// <summary>
        /// Uses CRLF pairs because a multiline TextBox breaks lines only on "\r\n".
        /// </summary>
        private String getAboutTextString()
        {
            return proxyManager.getInfo() +
                "\r\n\r\n" +
                "RenraDorPro Plugin for Visual Studio 2017/2019/2022\r\n" +
                "\r\n" +
                "Warning: This computer program is protected by copyright law and international treaties.  Unauthorized reproduction or distribution may result in severe civil and criminal penalties, and will be prosecuted to the maximum extent possible under the law.\r\n" +
                "\r\n" +
                "RenraDor is a registered trademark and RenraDorPro and the RenraDor logo are trademarks of RenraDor, LLC.\r\n" + 
                 "Java is a registered trademark of Oracle and/or its affiliates.  Microsoft, Visual Studio, and the Visual Studio logo are trademarks or registered trademarks of Microsoft Corporation in the United States and other countries.";
        }

        private void aboutText_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            Process.Start(e.LinkText);
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // IndexOf finds the clicked Link in the collection so it can be marked visited and
            // painted in the visited color.
            System.Windows.Forms.LinkLabel l = (System.Windows.Forms.LinkLabel)sender;
            l.Links[l.Links.IndexOf(e.Link)].Visited = true;

            // Display the appropriate link based on the value of the LinkData property of the Link object.
            try
            {
                // The data may be a file path, a web address or a mailto target, and the shell
                // opens it with its associated program. A Win32Exception, raised when no handler
                // exists or the file is missing, is shown in a message box, while other exceptions
                // propagate.
                System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
            }
            catch (System.ComponentModel.Win32Exception)
            {
                System.Windows.Forms.MessageBox.Show("Error encountered. Could not resolve the URI " + e.Link.LinkData.ToString() + "or could not find an application to execute it.", "Error");
            }
        }

        private void registerButton_Click(object sender, System.EventArgs e)
        {
            com.renrador.jnbproxyGui.EditorPanel.registerRenraDorPro();
        }

            #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TextBox aboutText;
        private System.Windows.Forms.Button registerButton;
        private System.Windows.Forms.TextBox evalWarning;
        private System.Windows.Forms.PictureBox sidebar;
        private System.Windows.Forms.PictureBox partnerLogo;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Component initialization
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutOptionsControl));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.aboutText = new System.Windows.Forms.TextBox();
            this.registerButton = new System.Windows.Forms.Button();
            this.evalWarning = new System.Windows.Forms.TextBox();
            this.sidebar = new System.Windows.Forms.PictureBox();
            this.partnerLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sidebar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.partnerLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(0, 265);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(257, 65);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "View the License Agreement.\r\n\r\nSee www.renrador.com for additional information.\r" +
                "\n\r\nFor technical support, contact support@renrador.com";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // aboutText
            // 
            this.aboutText.BackColor = System.Drawing.Color.White;
            this.aboutText.Location = new System.Drawing.Point(0, 105);
            this.aboutText.Multiline = true;
            this.aboutText.Name = "aboutText";
            this.aboutText.ReadOnly = true;
            this.aboutText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.aboutText.Size = new System.Drawing.Size(459, 124);
            this.aboutText.TabIndex = 5;
            // 
            // registerButton
            // 
            this.registerButton.Location = new System.Drawing.Point(3, 235);
            this.registerButton.Name = "registerButton";
            this.registerButton.Size = new System.Drawing.Size(75, 23);
            this.registerButton.TabIndex = 6;
            this.registerButton.Text = "Register...";
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new System.EventHandler(this.registerButton_Click);
            // 
            // evalWarning
            // 
            this.evalWarning.BackColor = System.Drawing.SystemColors.Control;
            this.evalWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.evalWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.evalWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(134)))));
            this.evalWarning.Location = new System.Drawing.Point(126, 28);
            this.evalWarning.Multiline = true;
            this.evalWarning.Name = "evalWarning";
            this.evalWarning.Size = new System.Drawing.Size(306, 56);
            this.evalWarning.TabIndex = 7;
            // 
            // sidebar
            // 
            this.sidebar.Image = ((System.Drawing.Image)(resources.GetObject("sidebar.Image")));
            this.sidebar.Location = new System.Drawing.Point(0, 0);
            this.sidebar.Name = "sidebar";
            this.sidebar.Size = new System.Drawing.Size(109, 99);
            this.sidebar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.sidebar.TabIndex = 8;
            this.sidebar.TabStop = false;
            // 
            // partnerLogo
            // 
            this.partnerLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.partnerLogo.Image = ((System.Drawing.Image)(resources.GetObject("partnerLogo.Image")));
            this.partnerLogo.Location = new System.Drawing.Point(359, 287);
            this.partnerLogo.Name = "partnerLogo";
            this.partnerLogo.Size = new System.Drawing.Size(100, 43);
            this.partnerLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.partnerLogo.TabIndex = 10;
            this.partnerLogo.TabStop = false;
            // 
            // AboutOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.partnerLogo);
            this.Controls.Add(this.sidebar);
            this.Controls.Add(this.evalWarning);
            this.Controls.Add(this.registerButton);
            this.Controls.Add(this.aboutText);
            this.Controls.Add(this.linkLabel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AboutOptionsControl";
            this.Size = new System.Drawing.Size(482, 339);
            ((System.ComponentModel.ISupportInitialize)(this.sidebar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.partnerLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
