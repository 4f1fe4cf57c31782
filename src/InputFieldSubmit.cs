using UnityEngine;
using UnityEngine.UI;

/// <summary>Raises onSubmit with the text of the InputField on its GameObject when editing of it ends.</summary>
public class InputFieldSubmit : MonoBehaviour
{
    public StringUnityEvent onSubmit = new StringUnityEvent();

    private void Awake()
    {
        InputField input = GetComponent<InputField>();
        if (input != null) input.onEndEdit.AddListener(text => onSubmit.Invoke(text));
    }
}
