/*
 * Runs the map-screen tutorial as a chain of highlighted steps. Each step enables one control and
 * subscribes a handler that detaches itself and starts the next step. The sequence is timer, visit
 * button (0), a location item, travel button (1), suspects button (2), the search button, closing
 * the search window, and then picking a suspect. Several steps continue only when a dialog is
 * closed, through the callback passed to ModalDialog.Show. Complete detaches every handler,
 * re-enables the buttons, suspects and suspect screen, resets the remaining time and readies the
 * map phase.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPhase3 : TutorialPhase
{
	#region Fields

	[SerializeField]
	private Transform highlightItemsContainer;

	#endregion Fields

	#region Properties

	/// <summary>
	/// Unlike phase 1, this phase's dialogs use the screen registered as "modal_dialog_map".
	/// </summary>
	protected override UIModalCharacter ModalDialog
	{
		get { return InterfaceManager.GetInstance().GetScreen<UIModalMax>("modal_dialog_map"); }
	}

	#endregion Properties

	#region Methods

	public override void Run()
	{
		base.Run();
		// All map buttons start disabled. Each later step enables only the button it points at and
		// disables the one before: 0, then 1, then 2.
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonsEnabled(false);
		Highlight(InterfaceManager.GetInstance().GetScreen<UIMapPhase>().Timer.gameObject, highlightItemsContainer);
		// Closing the timer explanation removes its highlight and moves the prompt to the visit
		// button.
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_01), new Vector2(0, 0), () =>
		{
			StopLastHighlight();
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(0).OnClick += OnVisitClick;
			Highlight(InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(0).gameObject, highlightItemsContainer);
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(0, true);
			ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_02), new Vector2(0, 85f));
		});
	}

	public override void Complete()
	{
		base.Complete();
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonsEnabled(true);
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(0).OnClick -= OnVisitClick;
		// Only the location item that was clicked removes its own handler, so the rest are
		// detached here from every item.
		InterfaceManager.GetInstance().GetScreen<UILocationSelector>().Items.ForEach(i => i.OnClick -= OnLocationClick);
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(1).OnClick -= OnTravelClick;
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(2).OnClick -= OnSuspectsClick;
		InterfaceManager.GetInstance().GetScreen<UISuspects>().ToggleSuspects(true);
		InterfaceManager.GetInstance().GetScreen<UISuspects>().OnSearchClick -= OnSearchClick;
		InterfaceManager.GetInstance().GetScreen<UISuspectSearch>().Window.OnHide -= OnSearchHide;
		InterfaceManager.GetInstance().GetScreen<UISuspects>().OnSuspectClick -= OnSuspectClick;
		InterfaceManager.GetInstance().GetScreen<UISuspect>().IsEnabled = true; 
		// The remaining time is set back to the case's phase-three HoursLeft before the map phase
		// is readied, whatever the tutorial steps changed.
		DataLoader<UserDataManager, UserData>.GetInstance().ResetRemainingTime(AppLogic.GetInstance().CurrentCase.PhaseThree.HoursLeft);
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().Ready();
	}

	private void OnVisitClick(UIMapSelectableButton sender)
	{
		sender.OnClick -= OnVisitClick;
		StopLastHighlight();
		Highlight(InterfaceManager.GetInstance().GetScreen<UILocationSelector>().Container, highlightItemsContainer);
		// Every location item gets the handler, and whichever is clicked first runs the next step.
		InterfaceManager.GetInstance().GetScreen<UILocationSelector>().Items.ForEach(i => i.OnClick += OnLocationClick);
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_03), new Vector2(0, 85f));
	}

	private void OnLocationClick(UILocation sender)
	{
		sender.OnClick -= OnLocationClick;
		StopLastHighlight();
		// The location overview is disabled before the explanation; closing the dialog moves the
		// prompt on to the travel button.
		InterfaceManager.GetInstance().GetScreen<UILocationOverview>().IsEnabled = false;
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_04), new Vector2(0, 85f), () =>
		{
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(1).OnClick += OnTravelClick;
			Highlight(InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(1).gameObject, highlightItemsContainer);
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(0, false);
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(1, true);
			ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_05), new Vector2(0, 85f));
		});
	}

	private void OnTravelClick(UIMapSelectableButton sender)
	{
		sender.OnClick -= OnTravelClick;
		StopLastHighlight();
		// City markers are disabled while travel is explained, then the prompt moves to the
		// suspects button.
		InterfaceManager.GetInstance().GetScreen<UICitySelector>().SetMarkersEnabled(false);
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_06), new Vector2(0, 0), () =>
		{
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(2).OnClick += OnSuspectsClick;
			Highlight(InterfaceManager.GetInstance().GetScreen<UIMapPhase>().GetButton(2).gameObject, highlightItemsContainer);
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(1, false);
			InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(2, true);
			ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_07), new Vector2(0, 0));
		});
	}

	private void OnSuspectsClick(UIMapSelectableButton sender)
	{
		sender.OnClick -= OnSuspectsClick;
		StopLastHighlight();
		InterfaceManager.GetInstance().GetScreen<UIMapPhase>().SetButtonEnabled(2, false);
		Highlight(InterfaceManager.GetInstance().GetScreen<UISuspects>().SearchButton.gameObject, highlightItemsContainer);
		// The suspect list stays hidden until the search window has been closed; OnSearchHide
		// shows it again, as does Complete.
		InterfaceManager.GetInstance().GetScreen<UISuspects>().ToggleSuspects(false);
		InterfaceManager.GetInstance().GetScreen<UISuspects>().OnSearchClick += OnSearchClick;
		InterfaceManager.GetInstance().GetScreen<UISuspectSearch>().Window.OnHide += OnSearchHide;
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_08), new Vector2(0, 0));
	}

	private void OnSearchClick(UISuspects sender)
	{
		sender.OnSearchClick -= OnSearchClick;
		StopLastHighlight();
		// Clicking search only clears the prompt. The next step waits for the search window's
		// OnHide event.
		ModalDialog.Hide();
	}

	private void OnSearchHide(UIWindow sender)
	{
		sender.OnHide -= OnSearchHide;
		Highlight(InterfaceManager.GetInstance().GetScreen<UISuspects>().Container, highlightItemsContainer);
		InterfaceManager.GetInstance().GetScreen<UISuspects>().ToggleSuspects(true);
		InterfaceManager.GetInstance().GetScreen<UISuspects>().OnSuspectClick += OnSuspectClick;
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_09), new Vector2(0, 0));
	}

	private void OnSuspectClick(UISuspects sender)
	{
		InterfaceManager.GetInstance().GetScreen<UISuspects>().OnSuspectClick -= OnSuspectClick;
		StopLastHighlight();
		// The suspect screen is disabled during the final message, whose dismissal completes the
		// tutorial; Complete enables it again.
		InterfaceManager.GetInstance().GetScreen<UISuspect>().IsEnabled = false;
		ModalDialog.Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.phase_3_tutorial_text_10), new Vector2(0, 0), () => Tutorial.GetInstance().Complete());
	}

    #endregion Methods

}
