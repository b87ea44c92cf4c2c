// Stand-in for the Facebook SDK example's MenuBase (Facebook.Unity.Example): an IMGUI menu drawn from OnGUI.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract bool ShowBackButton();

        protected abstract void GetGui();

        protected bool Button(string label) => GUILayout.Button(label);

        protected virtual void HandleResult(IResult result) => Debug.Log("[facebook] result " + (result == null ? "null" : result.Error ?? result.RawResult));

        private void OnGUI() => GetGui();
    }
}
