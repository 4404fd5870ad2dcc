/*
 * Builds a page panel whose top strip holds a title, a subtitle set lower and further right, and
 * an image on the right. The properties forward straight to those inner controls, and Header hides
 * the whole strip.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Controls.Wizard
{
	/// <summary>
	/// One page of an AdvancedWizard, with an optional header (title, subtitle, image) above its
	/// controls.
	/// </summary>
	public class WizardPage : Panel
	{
		private readonly Panel _header = new Panel();
		private readonly Label _title = new Label();
		private readonly Label _subTitle = new Label();
		private readonly PictureBox _image = new PictureBox();

		public WizardPage()
		{
			// The strip is docked to the top at 64 px and the image docked right inside it at the
			// same width, so a 64 x 64 image fills its corner, centred.
			_header.Dock = DockStyle.Top;
			_header.Height = 64;
			_image.Dock = DockStyle.Right;
			_image.Width = 64;
			_image.SizeMode = PictureBoxSizeMode.CenterImage;
			_title.Location = new Point(12, 8);
			_title.AutoSize = true;
			// The subtitle starts 12 px further right and 24 px lower than the title.
			_subTitle.Location = new Point(24, 32);
			_subTitle.AutoSize = true;
			_header.Controls.Add(_image);
			_header.Controls.Add(_title);
			_header.Controls.Add(_subTitle);
			Controls.Add(_header);
		}

		/// <summary>
		/// Index of the page Back returns to.
		/// </summary>
		public int PreviousPage { get; set; }

		public bool Header
		{
			get { return _header.Visible; }
			set { _header.Visible = value; }
		}

		public Color HeaderBackgroundColor
		{
			get { return _header.BackColor; }
			set { _header.BackColor = value; }
		}

		public Font HeaderFont
		{
			get { return _title.Font; }
			set { _title.Font = value; }
		}

		public Image HeaderImage
		{
			get { return _image.Image; }
			set { _image.Image = value; }
		}

		public bool HeaderImageVisible
		{
			get { return _image.Visible; }
			set { _image.Visible = value; }
		}

		public string HeaderTitle
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public string SubTitle
		{
			get { return _subTitle.Text; }
			set { _subTitle.Text = value; }
		}

		public Font SubTitleFont
		{
			get { return _subTitle.Font; }
			set { _subTitle.Font = value; }
		}
	}
}
