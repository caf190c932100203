/*
 * One row in the scene scripts list: Init binds it to a MonoBehaviour and shows its object name
 * and type, and the row's button is tinted white when the script is enabled and red when it is
 * disabled. The toggle methods change the script's enabled flag and then recolour the row; the row
 * can also stop all coroutines on the bound script.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
    /// <summary>
    /// Represents each script in the scene scripts list.
    /// </summary>
    public class SceneScript : MonoBehaviour
    {
        public Text _Name;
        public Image _GameObjectBtn;

        [HideInInspector]
        public MonoBehaviour _Script;

        public void Init(MonoBehaviour inObj)
        {
            _Script = inObj;
            _Name.text = _Script.name + "-" + _Script.GetType();

            OnPropertyUpdated();
        }

        public void OnPropertyUpdated()
        {
            _GameObjectBtn.color = _Script.enabled ? Color.white : Color.red;
        }

        public void OnChangeEnableState()
        {
            Input.ResetInputAxes();
            _Script.enabled = !_Script.enabled;
            OnPropertyUpdated();
        }

        public void OnChangeEnableState(bool isEnabled)
        {
            // Unity's overloaded null check also catches a script that has been destroyed.
            if (_Script == null)
            {
                return;
            }
            Input.ResetInputAxes();
            _Script.enabled = isEnabled;
            OnPropertyUpdated();
        }

        public void OnClickStopAllCoroutines()
        {
            if (_Script == null)
            {
                return;
            }
            _Script.StopAllCoroutines();
        }
    }
}
