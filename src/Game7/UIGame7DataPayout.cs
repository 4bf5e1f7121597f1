/*
 * Builds two lists of bet rows, one in a horizontal container and one in a vertical one, from a
 * PayoutData record. SetData is the entry point: it empties both containers, then WriteData walks
 * the bet categories in a fixed order and calls CreateItem for each one that has data. CreateItem
 * creates a row from the prefab and fills in a localized title and a value. CurType decides how
 * that value is worded and should be set before SetData is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    
    public class UIGame7DataPayout : UIGame7DataBase
    {
        /// <summary>
        /// Placeholders in the localized value template, swapped by plain Replace rather than
        /// string.Format.
        /// </summary>
        readonly string STR_TYPE_LEFT = "{0}";
        readonly string STR_TYPE_RIGHT = "{1}";

        /// <summary>
        /// Picks the value format in CreateItem; as the enum's first member, Payout is the default.
        /// </summary>
        public PayoutOrLimit CurType;
        [SerializeField]
        GameObject mContentH;
        [SerializeField]
        GameObject mContentV;
        [SerializeField]
        GameObject mItemPrefabH;
        [SerializeField]
        GameObject mItemPrefabV;

        void WriteData(PayoutData data, GameObject con, GameObject prefab)
        {
            // Each category needs a two-element array whose second entry is nonzero; otherwise its
            // row is skipped. Rows appear in this statement order: straight, redblack, smallbig,
            // evenodd, dozen, head, evenoddbig, evenoddsmall.
            if (data.straight != null && data.straight.Length == 2 && data.straight[1] != 0)
            {
                CreateItem(data.straight, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
            }
            if (data.redblack != null && data.redblack.Length == 2 && data.redblack[1] != 0)
            {
                CreateItem(data.redblack, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
            }
            if (data.smallbig != null && data.smallbig.Length == 2 && data.smallbig[1] != 0)
            {
                CreateItem(data.smallbig, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
            }
            if (data.evenodd != null && data.evenodd.Length == 2 && data.evenodd[1] != 0)
            {
                CreateItem(data.evenodd, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_EVENODD));
            }
            if (data.dozen != null && data.dozen.Length == 2 && data.dozen[1] != 0)
            {
                CreateItem(data.dozen, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_DOZEN));
            }
            if (data.head != null && data.head.Length == 2 && data.head[1] != 0)
            {
                CreateItem(data.head, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_HEAD));
            }
            if (data.evenoddbig != null && data.evenoddbig.Length == 2 && data.evenoddbig[1] != 0)
            {
                CreateItem(data.evenoddbig, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
            }
            if (data.evenoddsmall != null && data.evenoddsmall.Length == 2 && data.evenoddsmall[1] != 0)
            {
                CreateItem(data.evenoddsmall, con, prefab, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
            }
        }

        void Start()
        {
        }

        void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Clears all child.
        /// </summary>
        void ClearAllChild()
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop and indexing by i reaches every child.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        void OnEnable()
        {
        }

        void CreateItem(float[] data, GameObject con, GameObject prefab, string title)
        {
            GameObject go = Instantiate(prefab, con.transform);
            go.SetActive(true);
            // Text components are matched by position: the first Text under the item gets the
            // title and the second gets the value, so the prefab must hold at least two Text
            // children in that order. Rows are filled while the page may be hidden, so hidden
            // texts count too.
            go.GetComponentsInChildren<Text>(true)[0].text = title;
            string text = string.Empty;
            // With data {1, 35} and a template "{0}:{1}", Payout shows "1:35". Limit casts each
            // entry to int, which truncates fractions, and joins the two GetKg results with " - ".
            switch (CurType)
            {
                case PayoutOrLimit.Payout:
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    text = text.Replace(STR_TYPE_LEFT, data[0] + string.Empty);
                    text = text.Replace(STR_TYPE_RIGHT, data[1] + string.Empty);
                    break;
                case PayoutOrLimit.Limit:
                    text = UIGame7Config.GetKg((int)data[0]) + " - " + UIGame7Config.GetKg((int)data[1]);
                    break;
                default:
                    break;
            }
            go.GetComponentsInChildren<Text>(true)[1].text = text;
        }

        public void SetData(object obj)
        {
            // A null obj passes the cast but fails on the first field access in WriteData; an
            // object of another type throws at the cast.
            PayoutData data = (PayoutData)obj;
            // The old rows are cleared first so that repeated calls do not stack rows.
            ClearAllChild();
            // The same data fills both layouts, so the horizontal and vertical lists show the same
            // categories.
            WriteData(data, mContentH, mItemPrefabH);
            WriteData(data, mContentV, mItemPrefabV);
        }

        /// <summary>
        /// Payout shows the two array entries through a localized template; Limit shows them as a
        /// range.
        /// </summary>
        public enum PayoutOrLimit
        {
            Payout,
            Limit
        }
    }

}
