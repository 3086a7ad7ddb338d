/*
 * Shows a modal busy window with an animated image and a status label. The first paint starts
 * ImageAnimator on the image, and each frame change invalidates the control. Every paint then
 * advances the image to its current frame and draws it with a border. The Text setter marshals
 * onto the UI thread and repaints, and OnTearingDown detaches painting and stops the animation.
 */
namespace PeldeRel.Configuration.Presentation.Waiting
{
  using System;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using PeldeRel.Configuration.Interface.Waiting;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.ServiceModel;
  using Torderel.Framework.Windows.Forms;

  /// <summary>
  ///   Prozess Warteanzeige
  /// </summary>
  [SmartPart(typeof(IWaitingSmartPart))]
  public partial class WaitingView : UserControl, ISmartPartInfoProvider, IWaitingSmartPart
  {
    /// <summary>
    /// The same Bitmap instance must reach both Animate and StopAnimate for the animation to be
    /// stopped.
    /// </summary>
    private readonly Bitmap animatedImage = ResourcesConfiguration.WaitingImage;

    private string key;

    /// <summary>
    /// Keeps ImageAnimator.Animate from being registered more than once.
    /// </summary>
    private bool currentlyAnimating;

    /// <summary>
    ///   Default constructor
    /// </summary>
    public WaitingView()
    {
      this.InitializeComponent();
      this.Paint += this.WaitingViewPaint;
      // The gray label color is set in code after the designer controls exist.
      this.lblText.ForeColor = Color.FromArgb(155, 155, 155);
    }

    private delegate void SetText(string text);

    /// <summary>
    ///   Soll eine Aktualisierung des Tabs erzwungen werden?
    /// </summary>
    public event EventHandler RefreshSmartPartInfo;

    /// <summary>
    /// Gets or sets smart part manager.
    /// </summary>
    [ServiceDependency]
    public ISmartPartManager SmartPartManager { get; set; }

    /// <summary>
    /// Gets is adapter flag.
    /// </summary>
    public bool IsAdapter
    {
      get { return false; }
    }

    /// <summary>
    /// Gets platform object.
    /// </summary>
    public object PlatformObject
    {
      get { return this; }
    }

    /// <summary>
    /// Gets smart part key.
    /// </summary>
    public string Key
    {
      get { return this.key; }
    }

    /// <summary>
    /// Gets or sets label text.
    /// </summary>
    public string Text
    {
      get
      {
        return this.lblText.Text;
      }

      set
      {
        if (this.lblText.InvokeRequired)
        {
          // From a worker thread, the label update runs on the label's thread via Invoke, which
          // waits for it to finish.
          this.lblText.Invoke(new SetText(this.ProgressBarSetText), value);
        }
        else
        {
          this.lblText.Text = value;
          // Repaints the whole view, so the border and image are drawn again along with the new
          // text.
          this.Invalidate();
        }
      }
    }

    /// <summary>
    /// On smart part build.
    /// </summary>
    /// <param name="id">Smart part id.</param>
    public void OnBuiltUp(string id)
    {
      this.key = id;
    }

    /// <summary>
    /// On smart part tear down.
    /// </summary>
    public void OnTearingDown()
    {
      // Teardown detaches the paint handler and ends the frame callbacks, so the animator stops
      // invalidating this control.
      this.Paint -= this.WaitingViewPaint;
      ImageAnimator.StopAnimate(this.animatedImage, this.OnFrameChanged);
    }

    /// <summary>
    /// Gets smart part info.
    /// </summary>
    /// <param name="smartPartInfoType">Smart part info type.</param>
    /// <returns>Smart part info.</returns>
    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      this.BackColor = SystemColors.Window;
    }

    /// <summary>
    /// Raises <see cref="E:RefreshSmartPartInfo"/> event.
    /// </summary>
    protected virtual void OnRefreshSmartPartInfo()
    {
      this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
    }

    private void AnimateImage()
    {
      if (!this.currentlyAnimating)
      {
        // Begin the animation only once.
        ImageAnimator.Animate(this.animatedImage, this.OnFrameChanged);
        this.currentlyAnimating = true;
      }
    }

    private void OnFrameChanged(object o, EventArgs e)
    {
      // Force a call to the Paint event handler.
      this.Invalidate();
    }

    private void WaitingViewPaint(object sender, PaintEventArgs e)
    {
      using (var pen = new Pen(Color.FromArgb(148, 203, 57), 1))
      {
        // The border is kept inside the control by drawing one pixel short of its width and
        // height.
        e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
      }

      this.AnimateImage();
      // UpdateFrames moves the image to the frame that is due, so DrawImage below shows the
      // current frame.
      ImageAnimator.UpdateFrames();
      // Drawn at a fixed point, 90 from the left and 14 from the top, above the label that starts
      // at y 52.
      e.Graphics.DrawImage(this.animatedImage, new Point(90, 14));
    }

    private void ProgressBarSetText(string text)
    {
      this.lblText.Text = text;
    }
  }
}
