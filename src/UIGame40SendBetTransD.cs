using UnityEngine;
using UnityEngine.EventSystems;
using Account;
using ClientProto;
using Data;
using DG.Tweening;
using TNetSdk;
using UnityEngine.UI;
using Utility;

/// <summary>
/// Component with empty Start and Update; it has no behaviour of its own.
/// </summary>
public class UIGame40SendBetTransD : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
    }
}
