using UnityEngine;

/// <summary>
/// A button that can be selected and pressed with gamepad or keyboard.
/// </summary>
public interface ISelectableButton
{
    GameObject selectabelButton_nextSelRight { get; }
    GameObject selectabelButton_nextSelLeft { get; }
    GameObject selectabelButton_nextSelUp { get; }
    GameObject selectabelButton_nextSelDown { get; }

    bool selectabelButton_Selected { get; set; }

    void SelectabelButton_OnButtonGamepadOrKeyboardSelect();
    void SelectabelButton_OnButtonGamepadOrKeyboardDeselect();
    void SelectabelButton_OnEnterDown();
    void SelectabelButton_OnEnterUp();
}
