// Stand-in for the UI kit's label: it holds the text the start shows. The kit's buttons are played by
// the start, which sends a button's NAME_Click message while the button's object is shown.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
