/*
 * Central game controller: it gives the data loaders one shared encrypt/decrypt scheme, loads the
 * app, case, character and suspect XML files one after another, then starts menu music and picks
 * the first screens. It holds the selected case and phase and announces changes through
 * OnCaseChanged, OnPhaseChanged and OnStateChanged. Leaving a phase always goes through ExitPhase,
 * which hides the phase screen, disposes it once hidden and switches music. Returning to a
 * selector checks whether every case is complete, and persisted flags in SettingsController make
 * the form, intro video and ending appear only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class AppLogic : Controller<AppLogic> {
	public delegate void CaseHandler(AppLogic sender);
	public delegate void PhaseHandler(AppLogic sender);
	public delegate void StateHandler(AppLogic sender, bool isPaused);

	public event CaseHandler OnCaseChanged;
	public event PhaseHandler OnPhaseChanged;
	public event StateHandler OnStateChanged;

	public enum PhaseID { SCENE = 1, MAIL = 2, MAP = 3 }

	/// <summary>
	/// The loader handlers in Init and the XML fetch in GetXmlData both use this password, so every
	/// file must be encrypted with it.
	/// </summary>
	public const string EncryptionPassword = "<ENCRYPTION_KEY>";

	private const string FormKey = "form";
	private const string IntroVideoKey = "intro_video";

	[SerializeField] private Texture2D normalCursor;
	[SerializeField] private Texture2D handCursor;

	[SerializeField] private Audio menuMusic;
	[SerializeField] private Audio caseMusic;
	[SerializeField] private Audio okEffect;
	[SerializeField] private Audio wrongEffect;

	[SerializeField] private Data data;
	[SerializeField] private CharactersData characters;
	[SerializeField] private SuspectsData suspects;
	[SerializeField] private List<CaseData> cases;
	private CaseData currentCase;
	private PhaseData currentPhase;

	/// <summary>
	/// Persisted first-run flags: false until ShowForm or ShowIntroVideo sets them, and Load reads
	/// them to decide what to open.
	/// </summary>
	public bool FormShown {
		get { return Controller<SettingsController>.GetInstance().GetValue(FormKey, false); }
	}

	public bool IntroVideoShown {
		get { return Controller<SettingsController>.GetInstance().GetValue(IntroVideoKey, false); }
	}

	public Data Data {
		get { return data; }
	}

	public CharactersData Characters {
		get { return characters; }
	}

	public SuspectsData Suspects {
		get { return suspects; }
	}

	public List<CaseData> Cases {
		get { return cases; }
	}

	public CaseData CurrentCase {
		get { return currentCase; }
	}

	public PhaseData CurrentPhase {
		get { return currentPhase; }
	}

	public bool IsWeb {
		get { return Application.platform == RuntimePlatform.WebGLPlayer; }
	}

	public bool IsMobile {
		get { return Application.isMobilePlatform; }
	}

	/// <summary>
	/// True only when the platform is neither mobile nor WebGL.
	/// </summary>
	public bool ExitEnabled {
		get { return !this.IsMobile && !this.IsWeb; }
	}

	public override void Init() {
		// Config, locale and user data all get the same handlers, so their files share one format:
		// Base64 ciphertext, then '|', then the Base64 IV.
		DataLoader<Config, ConfigData>.GetInstance().EncryptionHandler = (data) => Cryptography.Encrypt(data, EncryptionPassword);
		DataLoader<Config, ConfigData>.GetInstance().DecryptionHandler = (data) => Cryptography.Decrypt(data, EncryptionPassword);

		DataLoader<LocaleManager, LocaleData>.GetInstance().EncryptionHandler = (data) => Cryptography.Encrypt(data, EncryptionPassword);
		DataLoader<LocaleManager, LocaleData>.GetInstance().DecryptionHandler = (data) => Cryptography.Decrypt(data, EncryptionPassword);

		DataLoader<UserDataManager, UserData>.GetInstance().EncryptionHandler = (data) => Cryptography.Encrypt(data, EncryptionPassword);
		DataLoader<UserDataManager, UserData>.GetInstance().DecryptionHandler = (data) => Cryptography.Decrypt(data, EncryptionPassword);

		this.SetCursor(false);

		this.InitCompleted();
	}

	public override void Load() {
		base.Load();

		// GetData runs this callback only after every file has loaded, so Data, Cases, Characters
		// and Suspects are all set when LoadCompleted fires.
		this.GetData(() => {
			// Play music
			menuMusic.Play();
			caseMusic.Stop();

			// Show Header
			Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().Show();

			// Show UI Intro overview
			this.ShowIntro();

			// Show UI form / or Video
			if (!this.FormShown) this.ShowForm();
			else if (!this.IntroVideoShown) this.ShowIntroVideo();

			Controller<InterfaceManager>.GetInstance().ToggleSplash(false);

			this.LoadCompleted();
		});
	}

	/// <summary>
	/// Persisted so the ending plays at most once; ResetGame leaves this flag as it is.
	/// </summary>
	private bool EndingShown {
		get { return Controller<SettingsController>.GetInstance().GetValue("ending_shown", false); }
		set { Controller<SettingsController>.GetInstance().SetValue("ending_shown", value); }
	}

	private void ShowEnding() {
		// The handler is attached before Show so the end of this video reaches OnEndingVideoEnded,
		// and the skip control is hidden for this playback.
		Controller<InterfaceManager>.GetInstance()
			.GetScreen<UIVideo>()
				.MediaPlayer.VideoController.OnVideoEnded += this.OnEndingVideoEnded;
		
		Controller<InterfaceManager>.GetInstance()
			.GetScreen<UIVideo>()
				.MediaPlayer.SetVisibility(UIVideoBaseItem.ItemType.Skip, false);

		Controller<InterfaceManager>.GetInstance()
			.GetScreen<UIVideo>()
				.Show(Data.GetVideo(Data.endingVideoId));
	}

	private void OnEndingVideoEnded(VideoLoaderController sender) {
		// Unsubscribes first, so the dialog follows only the ending video and no later video
		// played on the same screen.
		sender.OnVideoEnded -= this.OnEndingVideoEnded;

		// Non-web builds get a third option that quits; the web dialog passes null for it and
		// drops its label. The middle option's action is empty.
		if (!this.IsWeb) {
			Controller<InterfaceManager>.GetInstance()
				.GetScreen<UIModalDialog>("modal_dialog")
					.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.case_end_game_question), () => {
						this.ResetGame();
					}, () => {}, () => {
						this.Quit();
					}, R.Locale.ui_play_again, R.Locale.ui_better_score, R.Locale.ui_end_game);
		} else {
			Controller<InterfaceManager>.GetInstance()
				.GetScreen<UIModalDialog>("modal_dialog")
					.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.case_end_game_question), () => {
						this.ResetGame();
					}, () => {}, null, R.Locale.ui_play_again, R.Locale.ui_better_score);
		}
	}

	public void ShowExitConfirmation() {
		Controller<InterfaceManager>.GetInstance()
			.GetScreen<UIModalDialog>("modal_dialog")
				.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.menu_exit_confirm), () => {
					this.Quit();
				}, () => {}, null, R.Locale.ui_accept, R.Locale.ui_cancel);
	}

	private void Quit() {
		Application.Quit();
	}

	public void ResetGame() {
		// Deletes saved progress and tutorial state, then reloads the case list and selects header
		// index 1, as ShowIntro does; settings flags are not touched.
		DataLoader<UserDataManager, UserData>.GetInstance().Delete();

		Controller<Tutorial>.GetInstance().DoReset();

		Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Reload();
		Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 1;
	}

	public void ShowForm() {
		this.ShowIntro();

		// The flag is stored before the form appears, so it stays set even if the form is never
		// finished.
		Controller<SettingsController>.GetInstance().SetValue(FormKey, true);

		Controller<InterfaceManager>.GetInstance().GetScreen<UIForm>().Show();
	}

	public void ShowIntroVideo() {
		// Only records the flag and selects header index 0; the video is not started here.
		Controller<SettingsController>.GetInstance().SetValue(IntroVideoKey, true);
		Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 0;
	}

	public void ShowIntro() {
		Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 1;
	}

	private void GetData(Action callback) {
		this.StartCoroutine(this.DoGetData(callback));
	}

	private IEnumerator DoGetData(Action callback) {
		// Each step waits for the previous coroutine, so files load strictly in order, app data
		// first, because its Cases list names the case files to fetch.
		yield return this.StartCoroutine(this.GetXmlData<Data>(DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.app_data, true), (Data data) => {
			this.data = data;
		}));

		foreach (CaseDefinitionData caseDefinition in this.data.Cases) {
			// Case files resolve against StreamingAssets through their relative paths, while the
			// other files take their paths from Config.
			var path = Path.Combine(Application.streamingAssetsPath, caseDefinition.RelativePath);

			yield return StartCoroutine(this.GetXmlData<CaseData>(path, (CaseData caseData) => {
				// Cases is appended to, not replaced, and keeps the order of Data.Cases.
				cases.Add(caseData);
			}));
		}

		yield return this.StartCoroutine(this.GetXmlData<CharactersData>(DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.characters_data, true), (CharactersData data) => {
			characters = data;
		}));

		yield return this.StartCoroutine(this.GetXmlData<SuspectsData>(DataLoader<Config, ConfigData>.GetInstance().Path(R.Path.suspects_data, true), (SuspectsData data) => {
			suspects = data;
		}));

		if (callback != null) callback();
	}

	private IEnumerator GetXmlData<T>(string path, Action<T> callback) where T : class {
		// AbsoluteUri turns a plain file path into a file: URL, the form WWW needs for local
		// files.
		var www = new WWW(new Uri(path).AbsoluteUri);
		yield return www;
		// An error is only logged; the text is still decrypted and parsed below.
		if (!string.IsNullOrEmpty(www.error)) Debug.LogErrorFormat("Error loading data: {0} - {1}", path, www.error);

		// Decrypt
		var plainContent = Cryptography.Decrypt(www.text, EncryptionPassword);

		var data = ObjectXMLSerializer<T>.LoadString(plainContent);
		callback(data);
	}

	public CaseData GetCase(int id) {
		return Cases.FirstOrDefault((c) => c.Id.Equals(id));
	}

	public void SetCase(int id) {
		// An unknown id gives null, which the overload below stores as no case and still
		// announces.
		this.SetCase(cases.FirstOrDefault(c => c.Id == id));
	}

	public void SetCase(CaseData data) {
		currentCase = data;
		// Listeners hear every call, even when data is null or unchanged.
		if (this.OnCaseChanged != null) this.OnCaseChanged(this);
	}

	public void SetPhase(int id) {
		// Case music starts for every id, including the -1 that ExitPhase passes. Ids 1 to 3 need
		// a current case; any other id clears the phase. Example: 2 selects PhaseTwo, 0 gives
		// null.
		menuMusic.Stop();
		caseMusic.Play();

		switch (id) {
			case 1:
				currentPhase = this.CurrentCase.PhaseOne;
				break;
			case 2:
				currentPhase = this.CurrentCase.PhaseTwo;
				break;
			case 3:
				currentPhase = this.CurrentCase.PhaseThree;
				break;
			default:
				currentPhase = null;
				break;
		}

		if (this.OnPhaseChanged != null) this.OnPhaseChanged(this);
	}

	public void ReturnToCaseSelector() {
		// ExitPhase must come before the music lines, because through SetPhase it switches to case
		// music, which the next two lines undo.
		this.ExitPhase(-1);

		menuMusic.Play();
		caseMusic.Stop();

		// The cast picks the CaseData overload; null clears the current case.
		this.SetCase((CaseData)null);

		Controller<InterfaceManager>.GetInstance().GetScreen<UIPhaseSelector>().Hide();
		Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Reload();
		Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Show();

		Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 2;

		// Example: returning here after the last case is solved sets the flag and plays the
		// ending; later returns skip it.
		if (DataLoader<UserDataManager, UserData>.GetInstance().AllCasesCompleted() && !this.EndingShown) {
			this.EndingShown = true;
			this.ShowEnding();
		}
	}

	public void ReturnToPhaseSelector() {
		this.ExitPhase(-1);

		menuMusic.Play();
		caseMusic.Stop();

		// The flag is set before ReturnToCaseSelector, so that method's own check fails and the
		// ending starts only once, on the next line.
		if (DataLoader<UserDataManager, UserData>.GetInstance().AllCasesCompleted() && !this.EndingShown) {
			this.EndingShown = true;
			this.ReturnToCaseSelector();
			this.ShowEnding();
		} else {
			Controller<InterfaceManager>.GetInstance().GetScreen<UIPhaseSelector>().Show();
		}
	}

	public void ExitPhase(int nextPhaseId) {
		// Remove previous phase
		if (this.CurrentPhase != null) {
			previousPhase = Controller<InterfaceManager>.GetInstance().GetScreen<UIPhase>(this.CurrentPhase.Id.ToString());
			previousPhase.Window.OnHide += this.OnPhaseHidden;
			previousPhase.Hide();
		}

		this.SetPhase(nextPhaseId);

		Controller<Tutorial>.GetInstance().Dispose();

		Controller<InterfaceManager>.GetInstance().GetScreen<UITip>().Hide();
		Controller<InterfaceManager>.GetInstance().GetScreen<UICaseOverview>().Hide();
	}

	private GameObject cursorContext;

	public void SetCursor(GameObject target, bool hand) {
		// Whichever object last asked for the hand owns the cursor, and only that owner can set it
		// back to normal. Example: A enters, B enters, A leaves (ignored), B leaves (normal
		// cursor).
		if (hand) {
			this.cursorContext = target;
			this.SetCursor(true);
		} else if (OwnsCursor(target)) {
			this.cursorContext = null;
			this.SetCursor(false);
		}
	}

	private bool OwnsCursor(GameObject target) {
		return target == this.cursorContext;
	}

	private void SetCursor(bool hand) {
		// The hand cursor uses hotspot (10, 0); both cursors are drawn in software.
		Cursor.SetCursor(hand ? handCursor : normalCursor, hand ? new Vector2(10, 0) : new Vector2(0, 0), CursorMode.ForceSoftware);
	}

	private void OnPhaseHidden(UIWindow sender) {
		// Unsubscribes before disposing, so each hidden phase is handled once, then clears
		// previousPhase.
		sender.OnHide -= this.OnPhaseHidden;
		this.previousPhase.Dispose();
		this.previousPhase = null;
	}

	private UIPhase previousPhase;

	public void PlayOk() {
		this.okEffect.Play();
	}

	public void PlayWrong() {
		this.wrongEffect.Play();
	}

	public void Pause() {
		// Pause and Resume only notify listeners, with isPaused true or false; nothing is stopped
		// here.
		if (this.OnStateChanged != null) {
			this.OnStateChanged(this, true);
		}
	}

	public void Resume() {
		if (this.OnStateChanged != null) {
			this.OnStateChanged(this, false);
		}
	}
}
