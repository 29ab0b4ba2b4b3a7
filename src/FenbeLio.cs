using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;
using System.Media;
using static Core;

public sealed partial class ExportForm2 : Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ComboBox resolutionComboBox;
	private System.Windows.Forms.ComboBox aspectRatioComboBox;
	private System.Windows.Forms.Label resolutionLabel;
	private System.Windows.Forms.Label aspectRatioLabel;
	private System.Windows.Forms.Label renderModeLabel;
	private System.Windows.Forms.ComboBox normalsComboBox;
	private System.Windows.Forms.Label texcoordsLabel;
	private System.Windows.Forms.ComboBox texcoordsComboBox;
	private System.Windows.Forms.Label colorModeLabel;
	private System.Windows.Forms.ComboBox colorModeComboBox;
	private System.Windows.Forms.Label detailLabel;
	private System.Windows.Forms.NumericUpDown detailNumberControl;
	private System.Windows.Forms.ToolTip toolTip1;

	private System.Windows.Forms.GroupBox appearanceGroupBox;
	private System.Windows.Forms.RadioButton barycentricModeRadioButton;
	private System.Windows.Forms.RadioButton textureModeRadioButton;
	private System.Windows.Forms.GroupBox environmentGroupBox;
	private System.Windows.Forms.ComboBox environmentMapComboBox;
	private System.Windows.Forms.Label environmentMapLabel;
	private System.Windows.Forms.GroupBox cameraGroupBox;
	private System.Windows.Forms.NumericUpDown cameraHeightControl;
	private System.Windows.Forms.NumericUpDown cameraDistanceControl;
	private System.Windows.Forms.Label cameraDistanceLabel;
	private System.Windows.Forms.HScrollBar cameraViewAngleScrollBar;
	private System.Windows.Forms.Label viewAngleLabel;
	private System.Windows.Forms.Label cameraHeightLabel;
	private System.Windows.Forms.Label cameraLookAtLabel;
	private System.Windows.Forms.Label cameraLookFromLabel;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.SaveFileDialog saveAreaScreenshotDialog;
	private System.Windows.Forms.Label renderModLabel;
	private System.Windows.Forms.Label mode5;
	private System.Windows.Forms.Label mode2;
	private System.Windows.Forms.Label mode3;
	private System.Windows.Forms.Label mode4;
	private System.Windows.Forms.GroupBox effectsGroupBox;
	private System.Windows.Forms.CheckBox bloomCheckBox;
	private System.Windows.Forms.RadioButton bloomThresholdModeBox;
	private System.Windows.Forms.RadioButton bloomFactorModeBox;
	private System.Windows.Forms.TextBox bloomFactorBox;
	private System.Windows.Forms.CheckBox vignetteCheckBox;
	private System.Windows.Forms.TextBox vignetteFactorBox;
	private System.Windows.Forms.CheckBox chromeCheckBox;
	private System.Windows.Forms.RadioButton chromeThresholdRadioButton;
	private ImageBuffer imageBuffer;
	private uint resXLast;
	private uint resYLast;
	private uint resXFinal;
	private uint resYFinal;
	private uint maxX;
	private uint maxY;
	private uint renderModeLast;
	private AudioChannelMode channelModeLast;
	private uint lastValueA;
	private uint lastValueB;
	private bool showImgOpts;
	private float cameraHeightLast;
	private bool eventControl;
	private MainForm env;

	private uint stepSize = 1u;

	public ExportForm2(MainForm env, bool bShowImgOpt) {
		this.env = env;
		InitializeComponent();
		showImgOpts = bShowImgOpt;
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
}

public sealed partial class SliderForm : Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.GroupBox scalingGroupBox;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.HScrollBar RenderArea_ScrollBar;
	private System.Windows.Forms.Label percentLabel;
	private System.Windows.Forms.Label finalResLabel;
	private System.Windows.Forms.CheckBox antialisingCheckBox;
	private System.Windows.Forms.NumericUpDown antialisingSamplesNumericUpDown;
	private System.Windows.Forms.ToolTip toolTip1;

	private int lastControlValue;
	private bool overMax;

	private MainForm env;

	private uint resX = uint.MaxValue;

	public SliderForm( MainForm env ) {
		this.env = env;
		InitializeComponent();
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
}

public sealed partial class ImageViewerForm : Form {
	#region Declarations
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.PictureBox playPictureBox;
	private System.Windows.Forms.Button backButton;
	private System.Windows.Forms.Button fwdButton;
	private System.Windows.Forms.Button stopButton1;
	private System.Windows.Forms.Button renderButton;
	private System.Windows.Forms.Button playButton;

	private System.Windows.Forms.ToolTip toolTip1;

	private System.Windows.Forms.OpenFileDialog openModelDialog;
	private System.Windows.Forms.SaveFileDialog saveMovieDialog;
	private System.Windows.Forms.CheckBox toggleShadowsCheckBox;
	private System.Windows.Forms.Label playFPS;
	private System.Windows.Forms.Timer playTimer;
	private System.Windows.Forms.CheckBox omitShadowCheckBox;
	private uint resX = uint.MaxValue;
	private uint resY = uint.MaxValue;
	private bool eventControl = true;
	private bool finishedRender;
	private bool pendingUpdate;

	#endregion

	public ImageViewerForm() {
		InitializeComponent();
		
		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
}
