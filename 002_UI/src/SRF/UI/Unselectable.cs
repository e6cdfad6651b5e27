/*
 * Defers deselection: OnSelect only sets a flag, and the next Update clears the EventSystem
 * selection if this object still holds it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SRF.UI
{
    /// <summary>
    /// Clears the current selection on the frame after this object gets selected.
    /// </summary>
    [AddComponentMenu("SRF/UI/Unselectable")]
    public sealed class Unselectable : SRMonoBehaviour, ISelectHandler
    {
        private bool _select;
        
        public void OnSelect(BaseEventData _)
        {
            _select = true;
        }

        private void Update()
        {
            if (!_select)
            {
                return;
            }
            
            // Checked so that if another object was selected in the meantime, that newer selection
            // is left in place.
            if (EventSystem.current.currentSelectedGameObject == CachedGameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
            
            _select = false;
        }
    }
}
