/*
 * Extends the show/hide toggle by swapping one Image's sprite and image type between a normal and
 * a changed pair according to _isChange, then re-applies that choice once, a few frames after
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialForUI
{
    public class UISpecialChangeBGScp : UISpecialChangeScp
    {
        [SerializeField]
        private Image m_TargetImg;

        [SerializeField]
        private Sprite m_NormalBGImgSpt;

        [SerializeField]
        private Image.Type m_NormalBGImgSptType;

        [SerializeField]
        private Sprite m_ChangeBGImgSpt;

        [SerializeField]
        private Image.Type m_ChangeBGImgSptType;

        private int _invokeTime;

        protected override void UpdateRefreshUI()
        {
            base.UpdateRefreshUI();
            // If any of the three references is missing, the image is left untouched, though the
            // base call has already toggled the lists.
            if (m_TargetImg == null || m_NormalBGImgSpt == null || m_ChangeBGImgSpt == null)
            {
                return;
            }
            m_TargetImg.sprite = _isChange ? m_ChangeBGImgSpt : m_NormalBGImgSpt;
            m_TargetImg.type = _isChange ? m_ChangeBGImgSptType : m_NormalBGImgSptType;
        }

        void Update()

        {
            // Start at frame 10 sets 13, so the refresh runs at frame 14; zeroing the field makes
            // it run only once.
            if (_invokeTime != 0 && _invokeTime < Time.frameCount)
            {
                _invokeTime = 0;
                UpdateRefreshUI();
            }
        }

        protected override void Start()
        {
            base.Start();
            _invokeTime = Time.frameCount + 3;
        }
    }
}
