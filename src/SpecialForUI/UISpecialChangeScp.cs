/*
 * Shows one list of objects and hides another based on a condition evaluated once at Start, chosen
 * by m_ChangeType; subclasses override the refresh to add their own visuals.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpecialForUI
{
	public class UISpecialChangeScp : MonoBehaviour
    {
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

		protected virtual void Start(){
			_isChange = IsChangeCondition ();
			UpdateRefreshUI ();
		}

		protected virtual bool IsChangeCondition(){
			bool isChange = false;
            // A type with no case leaves the result false, so the show list is hidden and the hide
            // list is shown.
            switch (m_ChangeType)
            {
                case ChangeType.Type_Chips:
                    isChange = IfChangeTypeChips();
                    break;
            }
			return isChange;
		}

		protected virtual void UpdateRefreshUI(){
			m_ShowLst.ForEach(obj=>obj.SetActive(_isChange));
			m_HideLst.ForEach(obj=>obj.SetActive(!_isChange));
		}

        protected virtual bool IfChangeTypeChips()
        {
            // GetInt returns the default when the key is absent, so a missing key counts as
            // changed; only a different stored value turns the change off.
            int defualtVal = PlayerPrefs.GetInt(LocalSaveKey.OpenChangeChips, LocalSaveKey.OpenChangeChipsVal);
            return defualtVal == LocalSaveKey.OpenChangeChipsVal;
        }
    }
}
