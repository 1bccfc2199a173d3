using System;

namespace Brimeto.SCS900.UI.VGA
{
  /// <summary>
  /// Raised when a control asks to move the focus to the next (or, with IsForward false, the previous) control.
  /// </summary>
  public delegate void NextControlEventHandler(object sender, NextControlEventArgs e);

  /// <summary>
  /// A control that asks its container to verify what the user entered: Enter/Tab raise OnVerifyData,
  /// Esc raises OnCancelVerification, a verified Tab raises OnGoToNextControl. Containers
  /// (VGAContainerControl) pass their children's events on after StartListeningDataVerification.
  /// </summary>
  public interface IDataVerificationInitiator
  {
    event DataVerificationEventHandler OnVerifyData;

    event CancelVerificationEventHandler OnCancelVerification;

    event NextControlEventHandler OnGoToNextControl;

    event EventHandler OnVerifyDataNeeded;

    event UserInputProcessEventHandler UserInputProcessHandler;

    bool IsInEditingMode { get; }

    /// <summary>
    /// Only after this call does a container pass its children's events on.
    /// </summary>
    void StartListeningDataVerification();

    /// <summary>
    /// Undoes StartListeningDataVerification for the container.
    /// </summary>
    void EndListeningDataVerification();
  }
}
