namespace Evbefen
{

  using System.Windows.Forms;

  /// <summary>
  /// Handles the load aspects of the application.
  /// </summary>
  public class LoadAspects
  {

    /// <summary>
    /// Sets an animation on a picture box while the application
    /// is processing data.
    /// </summary>
    /// <param name="animation">Empty picture box object to set image.</param>
    public async void StartWaitingAnimation(object animation)
    {
      // A non-PictureBox argument yields null here and the Load call throws.
      PictureBox picture = animation as PictureBox;

      // The relative path resolves against the current working directory.
      picture.Load(System.IO.Path.Combine("Aspects", "animationWait.gif"));
      picture.Visible = true;
    }

    /// <summary>
    /// Hides and disposes the picture box to free it from memory.
    /// </summary>
    /// <param name="animation">Animation object to hide and then destroy.</param>
    public async void StopWaitingAnimation(PictureBox animation)
    {
      // After Dispose the box cannot be shown again; a new one is needed for the next wait.
      if (animation != null)
      {
        animation.Visible = false;
        animation.Dispose();
      }
    }
  }
}
