/*
 * Attaches no behaviour: its Start and Update methods are both empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ClientProto;
using DG.Tweening;
using UnityEngine.UI;

public class UIGame40SendBetTransD : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
    }
}
