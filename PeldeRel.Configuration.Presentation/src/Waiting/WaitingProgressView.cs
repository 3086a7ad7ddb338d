/*
 * Draws a modal progress window with a status label, a hand-painted bar and a cancel button. A
 * private counter is moved by PerformStep, PerformSteps and Reset, each of which invalidates the
 * panel. The panel's paint handler then scales the counter against Maximum to get the fill width.
 * The Text setter marshals onto the UI thread when needed, and the cancel button sets IsCanceled
 * and raises Canceled, which WaitingProgress relays. Window settings such as modality and title
 * come from the designer-built info provider.
 */
namespace PeldeRel.Configuration.Presentation.Waiting
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using PeldeRel.Configuration.Interface.Waiting;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.ServiceModel;
  using Torderel.Framework.Windows.Forms;
  
  /// <summary>
  ///   Prozess Wartebalken
  /// </summary>
  [SmartPart(typeof(IWaitingProgressSmartPart))]
  public partial class WaitingProgressView : UserControl, ISmartPartInfoProvider, IWaitingProgressSmartPart
  {
    /// <summary>
    /// Registration key set in OnBuiltUp; the waiting wrapper uses it to remove this smart part.
    /// </summary>
    private string key;

    /// <summary>
    /// Number of steps done so far; only the paint handler turns it into a width.
    /// </summary>
    private int current;

    /// <summary>
    ///   Default constructor
    /// </summary>
    public WaitingProgressView()
    {
      this.InitializeComponent();
    }

    private delegate void SetText(string text);

    /// <summary>
    ///   Hat die Operation abgebrochen?
    /// </summary>
    public event EventHandler Canceled;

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
    /// Label text.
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
          // From a worker thread, Invoke runs ProgressBarSetText on the label's thread and waits
          // for it to finish.
          this.lblText.Invoke(new SetText(this.ProgressBarSetText), value);
        }
        else
        {
          this.lblText.Text = value;
          // DoEvents processes pending window messages, so the new text is painted even while the
          // UI thread is busy with the work being reported.
          System.Windows.Forms.Application.DoEvents();
        }
      }
    }

    /// <summary>
    /// Gets or sets maximum value.
    /// </summary>
    public int Maximum { get; set; }

    /// <summary>
    /// Gets or sets last operation cancelled.
    /// </summary>
    public bool IsCanceled { get; set; }

    /// <summary>
    /// Gets or sets whether the question has been answered and this information needs to be communicated between the dialogs
    /// </summary>
    public bool IsQuestionAnswered { get; set; }

    /// <summary>
    /// Gets key.
    /// </summary>
    public string Key
    {
      get { return this.key; }
    }

    /// <summary>
    /// Performs steps.
    /// </summary>
    public void PerformStep()
    {
      this.current++;
      // Invalidating the panel, not the whole control, triggers WaitingPanelPaint to redraw the
      // bar.
      this.waitingPanel.Invalidate();
    }

    /// <summary>
    /// Performs steps.
    /// </summary>
    /// <param name="number">Specifies the step size.</param>
    public void PerformSteps(int number)
    {
      // No bounds are checked here; the paint handler caps the fill at the frame width.
      this.current += number;
      this.waitingPanel.Invalidate();
    }

    /// <summary>
    /// Resets the progress bar.
    /// </summary>
    public void Reset()
    {
      this.current = 0;
      this.waitingPanel.Invalidate();
    }

    /// <summary>
    /// Register smart part.
    /// </summary>
    /// <param name="id">Smart part key.</param>
    public void OnBuiltUp(string id)
    {
      this.key = id;
    }

    /// <summary>
    /// Tear down.
    /// </summary>
    public void OnTearingDown()
    {
    }

    /// <summary>
    /// Get smart part info.
    /// </summary>
    /// <param name="smartPartInfoType">Type of the smart part.</param>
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
      this.lblText.ForeColor = Color.FromArgb(0, 0, 0);

      // The paint handlers are attached only on Load, so nothing custom is drawn before the
      // control is loaded.
      this.Paint += this.WaitingViewPaint;
      this.waitingPanel.Paint += this.WaitingPanelPaint;
    }

    /// <summary>
    /// Raises <see cref="E:RefreshSmartPartInfo"/> event.
    /// </summary>
    protected virtual void OnRefreshSmartPartInfo()
    {
      this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
    }

    private void WaitingViewPaint(object sender, PaintEventArgs e)
    {
      using (var pen = new Pen(Color.FromArgb(221, 237, 192), 1))
      {
        // Width - 1 and Height - 1 keep the one-pixel border inside the control, since
        // DrawRectangle covers one pixel more than the given size.
        e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
      }
    }

    private void WaitingPanelPaint(object sender, PaintEventArgs e)
    {
      // Initialisierung
      var fullWidth = this.waitingPanel.Width - 40;
      // With the designer's panel width of 218, fullWidth is 178 and the fill span is 176. Maximum
      // 10 and current 3 give ceiling(176 / 10 * 3) = ceiling(52.8) = 53 pixels. Current 12 would
      // give 212, which the next step caps at 176.
      var width = Math.Ceiling((double)(fullWidth - 2) / this.Maximum * this.current);

      // Die Füllbreite darf nicht größer als die Rahmenbreite sein
      width = Math.Min(width, fullWidth - 2);

      // Rahmen zeichnen
      using (var pen = new Pen(Color.FromArgb(221, 237, 192), 1))
      {
        // The frame sits 20 pixels in from each side and 30 from the top and is 16 high. The fill
        // starts one pixel inside it and is 14 high.
        e.Graphics.DrawRectangle(pen, 20, 30, fullWidth, 16);
      }

      // Füllung mit Verlauf zeichnen
      using (var brush = new LinearGradientBrush(
                new Rectangle(1, 31, 1, 14),
                Color.FromArgb(222, 231, 181),
                Color.FromArgb(242, 245, 225),
                LinearGradientMode.Vertical))
      {
        e.Graphics.FillRectangle(brush, 21, 31, (int)width, 14);
      }
    }

    private void ProgressBarSetText(string text)
    {
      this.lblText.Text = text;
    }

    private void BtnCancelClick(object sender, EventArgs e)
    {
      this.IsCanceled = true;
      // IsCanceled is set before Canceled fires, so handlers already see it.
      this.Canceled?.Invoke(this, EventArgs.Empty);
    }
  }
}
