using System;

/// <summary>
/// A button that shows a rewarded video: its click calls availableActionButton with the button, and
/// finishWatchAdAction runs once the video was watched.
/// </summary>
public class RewardWatchAdButton : ZallalinComponent
{
    public Action<RewardWatchAdButton> availableActionButton;
    public Action finishWatchAdAction;

    public void OnClick()
    {
        availableActionButton(this);
    }

    public override void OnUnityVideoAdCompleted()
    {
        finishWatchAdAction();
    }
}
