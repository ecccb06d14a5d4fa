using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// Lists the frames in the template folder beside the program, previews the chosen one and
	/// lays it over the wallpaper. A frame "id.ext" is the thumbnail; its size variants are
	/// "id_WxH.ext" or "id_WxH_RRGGBB.ext", RRGGBB being the colour that turns transparent.
	/// </summary>
	public class frmTemplate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Matches the end of a size variant's name that carries a transparent colour, such as
		/// "frame_176x220_FF00FF.png".
		/// </summary>
		public static string templateFileFormatWithTransparentColor = @"_[0-9]+x[0-9]+_[0-9A-Fa-f]{6}\.[A-Za-z0-9]+$";

		/// <summary>
		/// Matches the end of any size variant's name, with or without a transparent colour.
		/// </summary>
		private static string templateFileFormat = @"_[0-9]+x[0-9]+(_[0-9A-Fa-f]{6})?\.[A-Za-z0-9]+$";

		private WallPaperPanel wallPaperPanel;
		private ArrayList templateFiles = new ArrayList();
		private System.Windows.Forms.Label labelTemplateList;
		private System.Windows.Forms.ListBox listBoxTemplate;
		private System.Windows.Forms.Label labelPreview;
		private System.Windows.Forms.PictureBox picBoxPreview;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmTemplate(WallPaperPanel panel)
		{
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			wallPaperPanel = panel;
			loadTemplateList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (picBoxPreview.Image != null)
				{
					picBoxPreview.Image.Dispose();
					picBoxPreview.Image = null;
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTemplateList = new System.Windows.Forms.Label();
			this.listBoxTemplate = new System.Windows.Forms.ListBox();
			this.labelPreview = new System.Windows.Forms.Label();
			this.picBoxPreview = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTemplateList
			// 
			this.labelTemplateList.Location = new System.Drawing.Point(8, 8);
			this.labelTemplateList.Name = "labelTemplateList";
			this.labelTemplateList.Size = new System.Drawing.Size(150, 18);
			this.labelTemplateList.TabIndex = 0;
			this.labelTemplateList.Text = Global.Text_TemplateList;
			// 
			// listBoxTemplate
			// 
			this.listBoxTemplate.Location = new System.Drawing.Point(8, 28);
			this.listBoxTemplate.Name = "listBoxTemplate";
			this.listBoxTemplate.Size = new System.Drawing.Size(150, 184);
			this.listBoxTemplate.TabIndex = 1;
			this.listBoxTemplate.SelectedIndexChanged += new System.EventHandler(this.listBoxTemplate_SelectedIndexChanged);
			this.listBoxTemplate.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// labelPreview
			// 
			this.labelPreview.Location = new System.Drawing.Point(170, 8);
			this.labelPreview.Name = "labelPreview";
			this.labelPreview.Size = new System.Drawing.Size(180, 18);
			this.labelPreview.TabIndex = 2;
			this.labelPreview.Text = Global.Text_TemplatePreview;
			// 
			// picBoxPreview
			// 
			this.picBoxPreview.BackColor = System.Drawing.Color.White;
			this.picBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picBoxPreview.Location = new System.Drawing.Point(170, 28);
			this.picBoxPreview.Name = "picBoxPreview";
			this.picBoxPreview.Size = new System.Drawing.Size(180, 184);
			this.picBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picBoxPreview.TabIndex = 3;
			this.picBoxPreview.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(194, 224);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = Global.Text_OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(275, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = Global.Text_Cancel;
			// 
			// frmTemplate
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 260);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.picBoxPreview);
			this.Controls.Add(this.labelPreview);
			this.Controls.Add(this.listBoxTemplate);
			this.Controls.Add(this.labelTemplateList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTemplate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Title_Template;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The template folder beside the program.
		/// </summary>
		public static string TemplateFolder
		{
			get
			{
				return Path.Combine(Application.StartupPath, "template");
			}
		}

		/// <summary>
		/// Full paths of the size variants of template id ("id_WxH.ext" and "id_WxH_RRGGBB.ext"),
		/// or an empty list when there are none.
		/// </summary>
		public static ArrayList getTemplateImage(string id)
		{
			ArrayList templateImages = new ArrayList();
			try
			{
				if (Directory.Exists(TemplateFolder))
				{
					Regex variantRule = new Regex("^" + Regex.Escape(id) + templateFileFormat, RegexOptions.IgnoreCase);
					string[] files = Directory.GetFiles(TemplateFolder);
					Array.Sort(files);
					foreach (string file in files)
					{
						if (variantRule.IsMatch(Path.GetFileName(file)))
						{
							templateImages.Add(file);
						}
					}
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("getTemplateImage: " + exp.ToString());
			}
			return templateImages;
		}

		/// <summary>
		/// Fills the list with the thumbnails ("id.ext", not the size variants) and selects the first.
		/// </summary>
		private void loadTemplateList()
		{
			try
			{
				if (Directory.Exists(TemplateFolder))
				{
					Regex variantRule = new Regex(templateFileFormat);
					string[] files = Directory.GetFiles(TemplateFolder);
					Array.Sort(files);
					foreach (string file in files)
					{
						string extension = Path.GetExtension(file).ToLower();
						if (variantRule.IsMatch(Path.GetFileName(file)))
							continue;
						if (extension == ".png" || extension == ".gif" || extension == ".jpg" || extension == ".bmp")
						{
							templateFiles.Add(file);
							listBoxTemplate.Items.Add(Path.GetFileNameWithoutExtension(file));
						}
					}
				}
				if (listBoxTemplate.Items.Count > 0)
				{
					listBoxTemplate.SelectedIndex = 0;
				}
				else
				{
					labelPreview.Text = Global.Text_NoTemplate;
					btnOK.Enabled = false;
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("loadTemplateList: " + exp.ToString());
			}
		}

		private void listBoxTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (picBoxPreview.Image != null)
				{
					picBoxPreview.Image.Dispose();
					picBoxPreview.Image = null;
				}
				if (listBoxTemplate.SelectedIndex < 0)
					return;
				// A copy is shown so the file is not held open.
				using (FileStream stream = new FileStream((string)templateFiles[listBoxTemplate.SelectedIndex], FileMode.Open, FileAccess.Read))
				{
					Image image = Image.FromStream(stream);
					picBoxPreview.Image = new Bitmap(image);
					image.Dispose();
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("listBoxTemplate_SelectedIndexChanged: " + exp.ToString());
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (listBoxTemplate.SelectedIndex < 0)
					return;
				wallPaperPanel.addTemplateToBitmap((string)templateFiles[listBoxTemplate.SelectedIndex]);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnOK_Click: " + exp.ToString());
			}
		}
	}
}
