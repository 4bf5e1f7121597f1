/*
 * Shows one hand of a result. It writes each card label from a list of card ids, starts an
 * optional particle effect, sets an optional flush image from the first card, and then activates
 * the object. InitData and SetData do exactly the same work, and neither reads natureValue.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
  public class UIPointResultItem : MonoBehaviour
  {
    [SerializeField]
    private Text[] mPokerArray;
    [SerializeField]
    private Image mFlushImage;
    [SerializeField]
    private GameObject mPaticObj;

    public void InitData(int[] num, int natureValue)
    {
      // The loop runs over the label slots, not the ids. Extra ids are ignored, and each missing
      // id logs an error and leaves that label's old text; e.g. 5 labels and 3 ids log two errors.
      for (int index = 0; index < mPokerArray.Length; ++index)
      {
        if (index < num.Length)
        {
          mPokerArray[index].text = PokerHelper.GetPokerOriBottomTextById(num[index]);
        }
        else
        {
          Debug.LogError("数据不一致 ！！！");
        }
      }
      // The particle object and flush image are both optional and are skipped when unassigned.
      if (mPaticObj != null)
      {
        mPaticObj.SetActive(true);
        ParticleSystem component = mPaticObj.GetComponent<ParticleSystem>();
        if (component != null)
        {
          component.Play();
        }
      }
      if (mFlushImage != null)
      {
        // Reads num[0], so an empty id array throws here when a flush image is assigned.
        mFlushImage.sprite = PokerHelper.GetPokerOriBottomFlushById(num[0]);
      }
      // Activation comes last, so the item is shown only after its labels and sprite are filled.
      gameObject.SetActive(true);
    }

    private void Unload()
    {
    }

    private void AddBtnListen()
    {
    }

    private void OnDisable()
    {
    }

    private void RemoveBtnListen()
    {
    }

    private void OnDestroy()
    {
      mPokerArray = null;
      mFlushImage = null;
      mPaticObj = null;
    }

    private void OnEnable()
    {
    }

    public void SetData(int[] num, int natureValue)
    {
      for (int index = 0; index < mPokerArray.Length; ++index)
      {
        if (index < num.Length)
        {
          mPokerArray[index].text = PokerHelper.GetPokerOriBottomTextById(num[index]);
        }
        else
        {
          Debug.LogError("数据不一致 ！！！");
        }
      }
      if (mPaticObj != null)
      {
        mPaticObj.SetActive(true);
        ParticleSystem component = mPaticObj.GetComponent<ParticleSystem>();
        if (component != null)
        {
          component.Play();
        }
      }
      if (mFlushImage != null)
      {
        mFlushImage.sprite = PokerHelper.GetPokerOriBottomFlushById(num[0]);
      }
      gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the same references as OnDestroy.
    /// </summary>
    private void RemoveListen()
    {
      mPokerArray = null;
      mFlushImage = null;
      mPaticObj = null;
    }

    private void Start()
    {
    }
  }
}
