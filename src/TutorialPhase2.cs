/*
 * Has no interactive steps: Run completes the tutorial at once, and Complete, after the base
 * cleanup, tells the mail phase screen it is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPhase2 : TutorialPhase
{
    #region Properties

    protected override UIModalCharacter ModalDialog
    {
        get { return InterfaceManager.GetInstance().GetScreen<UIModalMax>("modal_max"); }
    }

    #endregion Properties

    #region Methods

    public override void Run()
    {
        base.Run();
        Tutorial.GetInstance().Complete();
    }

    public override void Complete()
    {
        base.Complete();
        InterfaceManager.GetInstance().GetScreen<UIMailPhase>().Ready();
    }

    #endregion Methods
}
