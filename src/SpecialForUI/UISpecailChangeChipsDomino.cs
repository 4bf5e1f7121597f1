/*
 * Toggles two sets of scene objects and, in a domino room, pushes a table prop, depending on a
 * stored flag read once at Start. Start evaluates the condition for the chosen change type into
 * _isChange, then UpdateRefreshUI shows or hides the lists and calls the room page. Subclasses can
 * override the condition or the refresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpecialForUI
{
    public class UISpecailChangeChipsDomino : MonoBehaviour
    {
        public UIRoomDuominoPage dominoRoomPage;
        public enum ChangeType
        {
            Type_Chips
        }

        [SerializeField]
        private ChangeType m_ChangeType;

        [SerializeField]
        private List<GameObject> m_ShowLst = new List<GameObject>();

        [SerializeField]
        private List<GameObject> m_HideLst = new List<GameObject>();

        protected bool _isChange;

        protected virtual void Start()
        {
            // The flag is computed only here, so later refreshes reuse the value read at Start.
            _isChange = IsChangeCondition();
            UpdateRefreshUI();
        }

        protected virtual bool IsChangeCondition()
        {
            bool isChange = false;
            switch (m_ChangeType)
            {
                case ChangeType.Type_Chips:
                    isChange = IfChangeTypeChips();
                    break;
            }
            return isChange;
        }

        protected virtual void UpdateRefreshUI()
        {
            m_ShowLst.ForEach(obj => obj.SetActive(_isChange));
            m_HideLst.ForEach(obj => obj.SetActive(!_isChange));
            // The room page is optional; with none assigned, only the object lists change.
            if (_isChange && dominoRoomPage != null)
            {
                dominoRoomPage.SetPlayerPropsToTable("5");
            }
        }

        protected virtual bool IfChangeTypeChips()
        {
            int defualtVal = PlayerPrefs.GetInt(LocalSaveKey.OpenChangeChips, LocalSaveKey.OpenChangeChipsVal);
            return defualtVal == LocalSaveKey.OpenChangeChipsVal;
        }
    }
}
