/*
 * Starts the Facebook SDK during controller start-up and shares the current case and phase as a
 * feed post.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class FacebookController : Controller<FacebookController> {
	public override void Init() {
		// InitCompleted is reported only after FB.Init calls back.
		this.Init(() => {
			this.InitCompleted();
		});
	}

	public override void Load() {
		base.Load();

		this.LoadCompleted();
	}

	public void Init(Action callback) {
		FB.Init(() => {
			callback();
		});
	}

	public void Share(Action<bool> callback) {
		string link = string.Empty;
		switch (Application.platform) {
			case RuntimePlatform.Android:
				link = DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.fb_android_share_link, true);
				break;
			case RuntimePlatform.IPhonePlayer:
				link = DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.fb_ios_share_link, true);
				break;
			case RuntimePlatform.WebGLPlayer:
				link = DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.fb_webgl_share_link, true);
				break;
			default:
				// In the editor the WebGL link is reused.
				if (Application.isEditor) {
					link = DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.fb_webgl_share_link, true);
				}
				break;
		}

		string caseTitle = Controller<AppLogic>.GetInstance().CurrentCase.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
		// Needs a current case and phase. Example: phase 2 selects key share_subtitle_phase_2,
		// formatted with the case id and the case title in the current culture; a blank line and
		// share_description follow.
		string descriptionText = DataLoader<LocaleManager, LocaleData>.GetInstance().GetTextAndFormat(string.Format("share_subtitle_phase_{0}", Controller<AppLogic>.GetInstance().CurrentPhase.Id), Controller<AppLogic>.GetInstance().CurrentCase.Id, caseTitle);
		descriptionText += Environment.NewLine + Environment.NewLine;
		descriptionText += DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.share_description);

		string caption = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.share_caption);

		var contentURI = new Uri(link);
		FB.FeedShare(string.Empty, contentURI, DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.share_title), caption, descriptionText, new Uri(DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.fb_share_thumbnail, true)), string.Empty, delegate (IShareResult result) {
			if (!string.IsNullOrEmpty(result.Error)) {
				Debug.Log("FB Error: " + result.Error);
				Debug.Log("FB RawResult: " + result.RawResult);
			}

			// The callback gets true when the result has no error, false otherwise; errors are
			// also logged with the raw result.
			if (callback != null) callback(string.IsNullOrEmpty(result.Error));
		});
	}
}
