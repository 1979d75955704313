using UnityEngine;

public class UIVideo : UIBaseScreen
{
    [SerializeField]
    private UIVideoPlayer mediaPlayer;

    public UIVideoPlayer MediaPlayer
    {
        get { return this.mediaPlayer; }
    }

    protected override void Awake()
    {
        base.Awake();

        // The player's own Awake may not have run yet, so the controller is taken from its object
        var controller = this.mediaPlayer.GetComponent<VideoLoaderController>();

        controller.OnVideoLoadError += (sender) =>
        {
            Hide();
            Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.video_error), () => { });
        };

        // Ended or skipped
        controller.OnVideoEnded += (sender) =>
        {
            Hide();
        };
    }

    /// <summary>
    /// Shows the screen and plays the clip from the config path "videos".
    /// </summary>
    public void Show(VideoData data)
    {
        Show();

        // Last of the handlers, so that it plays after the player has shown the loaded state
        this.mediaPlayer.VideoController.OnVideoLoaded -= OnVideoLoaded;
        this.mediaPlayer.VideoController.OnVideoLoaded += OnVideoLoaded;

        // A copy, since the path is joined to the videos folder here
        var video = data.Clone();
        video.Path = System.IO.Path.Combine(DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.videos, false), data.Path);

        this.mediaPlayer.VideoController.Load(VideoData.LocationType.AbsolutePathOrURL, video);
    }

    private void OnVideoLoaded(VideoLoaderController sender)
    {
        if (sender.IsLoaded) sender.Play();
    }
}
