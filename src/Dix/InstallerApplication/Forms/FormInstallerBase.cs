/*
 * Base wizard page with a title strip, a main panel for page content and Cancel/Back/Next buttons.
 * The state logic hands itself in through the IDixStateFormControl.StateLogicContext setter after
 * construction. Later UpdateControls calls read form data from that context to fill the title and
 * refresh each button through its soft-key mapper. Button clicks go the other way, sending command
 * strings back to the same context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TordeRio.Dix.InstallerApplication.Languages;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Data;

namespace TordeRio.Dix.InstallerApplication.Forms
{
  [System.ComponentModel.ToolboxItem( false )]
  [System.Runtime.InteropServices.ComVisible( false )]
  public class FormInstallerBase : UserControl, IDixStateFormControl
  {
    /// <summary>
    /// Static and shared by all instances. Only non-empty captions replace the designer defaults,
    /// and only in constructors that run after the captions are set.
    /// </summary>
    public static FormTexts Texts = new FormTexts();

    /// <summary>
    /// Null until the state logic assigns it through the interface setter. The click handlers and
    /// the Forms property both need it to be set.
    /// </summary>
    protected IDixStateLogicContext StateLogicContext;
    private List <SoftKeyButtonMapper> SoftKeyButtonMappers;

    private System.ComponentModel.IContainer components;
    private Panel panelTop;
    private TordeRio.Dix.InstallerApplication.Controls.BevelLine bevelLineTop;
    private TordeRio.Dix.InstallerApplication.Controls.BevelLine bevelLineBottom;
    protected internal Button btnCancel;
    protected internal Button btnPrevious;
    protected internal Button btnNext;
    private Panel panelBottom;
    protected Panel panelMain;
    protected internal TordeRio.Dix.InstallerApplication.Controls.Label lblTitleMessage;

    public FormInstallerBase()
    {
      InitializeComponent();
      Globals.SetAutoScaleParameters( this );

      // Each mapper ties one button to a soft-key value, and UpdateControls hands every mapper the
      // current soft-key data.
      SoftKeyButtonMappers = new List <SoftKeyButtonMapper>();
      SoftKeyButtonMapper btnNextMapper = new SoftKeyButtonMapper( btnNext, (int) SoftKeyValues.Next );
      SoftKeyButtonMapper btnPreviousMapper = new SoftKeyButtonMapper( btnPrevious, (int) SoftKeyValues.Previous );
      SoftKeyButtonMapper btnCancelMapper = new SoftKeyButtonMapper( btnCancel,
                                                                     (int) SoftKeyValues.Escape );
      SoftKeyButtonMappers.Add( btnNextMapper );
      SoftKeyButtonMappers.Add( btnPreviousMapper );
      SoftKeyButtonMappers.Add( btnCancelMapper );

      if ( Texts.SoftKeyEscText.Length > 0 )
        btnCancel.Text = Texts.SoftKeyEscText;

      if ( Texts.SoftKeyPrevText.Length > 0 )
        btnPrevious.Text = Texts.SoftKeyPrevText;

      if ( Texts.SoftKeyNextText.Length > 0 )
        btnNext.Text = Texts.SoftKeyNextText;
    }

    /// <summary>
    /// Throws while StateLogicContext is null, which is always the case inside a constructor
    /// because the setter can only run on a finished instance.
    /// </summary>
    protected DixFormData Forms
    {
      get
      {
        if ( StateLogicContext == null )
          throw new Exception( "You cannot use the Forms property in the constructor of your form!" );
        return StateLogicContext.GetFormData<DixFormData>();
      }
    }

    /// <summary>
    /// Sends a fixed command string to the state logic; a null context here throws
    /// NullReferenceException.
    /// </summary>
    private void btnCancel_Click( object sender, EventArgs e )
    {
      StateLogicContext.ExecuteStateCommand( "Esc" );
    }

    private void btnNext_Click( object sender, EventArgs e )
    {
      StateLogicContext.ExecuteStateCommand( "Next" );
    }

    private void btnPrevious_Click( object sender, EventArgs e )
    {
      StateLogicContext.ExecuteStateCommand( "Prev" );
    }

    /// <summary>
    /// Overrides should call this base version, or the title and soft-key buttons stop being
    /// refreshed.
    /// </summary>
    protected virtual void UpdateControls( UpdateControlArgs args )
    {
      Globals.SetPanelBackgroundImage( panelTop );

      //Init all base controls
      lblTitleMessage.Text = Forms.Caption.Text;

      foreach ( SoftKeyButtonMapper mapper in SoftKeyButtonMappers )
      {
        mapper.UpdateControls( Forms.SoftKeys );
      }
    }

    protected virtual void UpdateText( UpdateTextArgs args )
    {
    }

    /// <summary>
    /// Apply, HideControls and SetControlFocus do nothing at this level.
    /// </summary>
    void IDixStateFormControl.Apply( ApplyArgs args )
    {
    }

    object IDixStateFormControl.Control
    {
      get
      {
        return this;
      }
    }

    string IDixStateFormControl.FormName
    {
      get
      {
        return this.Name;
      }
    }

    object IDixStateFormControl.ErrProvider
    {
      get
      {
        return null;
      }
    }

    void IDixStateFormControl.HideControls()
    {
    }

    void IDixStateFormControl.SetControlFocus( bool ok )
    {
    }

    IDixStateLogicContext IDixStateFormControl.StateLogicContext
    {
      get
      {
        return StateLogicContext;
      }
      set
      {
        StateLogicContext = value;
      }
    }

    /// <summary>
    /// Forwards to the protected virtual method, so derived overrides run when the state logic
    /// calls through the interface.
    /// </summary>
    void IDixStateFormControl.UpdateControls( UpdateControlArgs args )
    {
      UpdateControls( args );
    }

    void IDixStateFormControl.UpdateText( UpdateTextArgs args )
    {
      UpdateText( args );
    }

    bool IDixStateFormControl.IsControlLoaded
    {
      get
      {
        return true;
      }
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
        components.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>
    /// Docking runs from the last added control backwards. panelTop takes the top 57px,
    /// bevelLineTop the next 2px, panelBottom the bottom 36px and bevelLineBottom the 2px above it.
    /// panelMain is undocked at y=59 with height 284, exactly filling 59 to 343 of the 381px
    /// height.
    /// </summary>
    private void InitializeComponent()
    {
      panelTop = new Panel();
      lblTitleMessage = new TordeRio.Dix.InstallerApplication.Controls.Label();
      btnCancel = new Button();
      btnPrevious = new Button();
      btnNext = new Button();
      panelMain = new Panel();
      panelBottom = new Panel();
      bevelLineBottom = new TordeRio.Dix.InstallerApplication.Controls.BevelLine();
      bevelLineTop = new TordeRio.Dix.InstallerApplication.Controls.BevelLine();
      panelTop.SuspendLayout();
      panelBottom.SuspendLayout();
      this.SuspendLayout();
      //
      // panelTop
      //
      panelTop.BackColor = SystemColors.ActiveCaptionText;
      panelTop.BackgroundImage = TordeRio.Dix.InstallerApplication.Properties.Resources.Unbenannt;
      panelTop.Controls.Add( lblTitleMessage );
      panelTop.Dock = DockStyle.Top;
      panelTop.Location = new Point( 0, 0 );
      panelTop.Name = "panelTop";
      panelTop.Size = new Size( 495, 57 );
      panelTop.TabIndex = 0;
      //
      // lblTitleMessage
      //
      lblTitleMessage.AutoSize = true;
      lblTitleMessage.BackColor = Color.Transparent;
      lblTitleMessage.Font = new Font( "Microsoft Sans Serif", 14F, FontStyle.Bold );
      lblTitleMessage.Location = new Point( 132, 16 );
      lblTitleMessage.Name = "lblTitleMessage";
      lblTitleMessage.Size = new Size( 328, 24 );
      lblTitleMessage.TabIndex = 8;
      lblTitleMessage.Text = "Willkommen beim DSS Installer 2.0";
      lblTitleMessage.UseMnemonic = false;
      //
      // btnCancel
      //
      btnCancel.Location = new Point( 210, 7 );
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size( 88, 23 );
      btnCancel.TabIndex = 3;
      btnCancel.Text = "Abbrechen";
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += new EventHandler( btnCancel_Click );
      //
      // btnPrevious
      //
      btnPrevious.Location = new Point( 304, 7 );
      btnPrevious.Name = "btnPrevious";
      btnPrevious.Size = new Size( 88, 23 );
      btnPrevious.TabIndex = 4;
      btnPrevious.Text = "< Zurück";
      btnPrevious.UseVisualStyleBackColor = true;
      btnPrevious.Click += new EventHandler( btnPrevious_Click );
      //
      // btnNext
      //
      btnNext.Location = new Point( 398, 7 );
      btnNext.Name = "btnNext";
      btnNext.Size = new Size( 88, 23 );
      btnNext.TabIndex = 5;
      btnNext.Text = "Weiter >";
      btnNext.UseVisualStyleBackColor = true;
      btnNext.Click += new EventHandler( btnNext_Click );
      //
      // panelMain
      //
      panelMain.Location = new Point( 0, 59 );
      panelMain.Name = "panelMain";
      panelMain.Size = new Size( 495, 284 );
      panelMain.TabIndex = 6;
      //
      // panelBottom
      //
      panelBottom.Controls.Add( btnCancel );
      panelBottom.Controls.Add( btnPrevious );
      panelBottom.Controls.Add( btnNext );
      panelBottom.Dock = DockStyle.Bottom;
      panelBottom.Location = new Point( 0, 345 );
      panelBottom.Name = "panelBottom";
      panelBottom.Size = new Size( 495, 36 );
      panelBottom.TabIndex = 7;
      //
      // bevelLineBottom
      //
      bevelLineBottom.Angle = 90;
      bevelLineBottom.Dock = DockStyle.Bottom;
      bevelLineBottom.Location = new Point( 0, 343 );
      bevelLineBottom.Name = "bevelLineBottom";
      bevelLineBottom.Size = new Size( 495, 2 );
      bevelLineBottom.TabIndex = 2;
      //
      // bevelLineTop
      //
      bevelLineTop.Angle = 90;
      bevelLineTop.Dock = DockStyle.Top;
      bevelLineTop.Location = new Point( 0, 57 );
      bevelLineTop.Name = "bevelLineTop";
      bevelLineTop.Size = new Size( 495, 2 );
      bevelLineTop.TabIndex = 1;
      //
      // FormInstallerBase
      //
      this.AutoScaleMode = AutoScaleMode.None;
      this.Controls.Add( panelMain );
      this.Controls.Add( bevelLineBottom );
      this.Controls.Add( panelBottom );
      this.Controls.Add( bevelLineTop );
      this.Controls.Add( panelTop );
      this.Name = "FormInstallerBase";
      this.Size = new Size( 495, 381 );
      panelTop.ResumeLayout( false );
      panelTop.PerformLayout();
      panelBottom.ResumeLayout( false );
      this.ResumeLayout( false );
    }
  }
}
