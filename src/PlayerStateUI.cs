/*
 * Recolours one of three state icons, Warning, Ear or Eye: grey means disabled, white means
 * enabled and red means danger. Each public method chooses the image from the StateType argument
 * and assigns its fixed colour; the three images must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStateUI : MonoBehaviour
{
    public enum StateType
    {
        Warning,
        Ear,
        Eye
    }
    public StateType st;

    [Header("Images")]
    public Image Warning;
    public Image Ear;
    public Image Eye;

    /// <summary>
    /// Every colour has full alpha; the grey uses 84/255, about 0.33, on each channel.
    /// </summary>
    Color DisableColor = new Color(84.0f / 255.0f, 84.0f / 255.0f, 84.0f / 255.0f, 1.0f);
    Color EnableColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
    Color DangerColor = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 1.0f);

    public void EnableState(StateType stateType)
    {
        if(stateType == StateType.Warning)
        {
            Warning.color = EnableColor;
        }
        else if(stateType == StateType.Ear)
        {
            Ear.color = EnableColor;
        }
        else if(stateType == StateType.Eye)
        {
            Eye.color = EnableColor;
        }
    }
    public void DisableState(StateType stateType)
    {
        if (stateType == StateType.Warning)
        {
            Warning.color = DisableColor;
        }
        else if (stateType == StateType.Ear)
        {
            Ear.color = DisableColor;
        }
        else if (stateType == StateType.Eye)
        {
            Eye.color = DisableColor;
        }
    }
    public void DangerState(StateType stateType)
    {
        if (stateType == StateType.Warning)
        {
            Warning.color = DangerColor;
        }
        else if (stateType == StateType.Ear)
        {
            Ear.color = DangerColor;
        }
        else if (stateType == StateType.Eye)
        {
            Eye.color = DangerColor;
        }
    }
}
