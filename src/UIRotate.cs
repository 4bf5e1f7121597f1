using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;



public class UIRotate : MonoBehaviour {
    //定义旋转坐标轴
    public Space rotateSpace;
    // Update is called once per frame
    void Update()
    {
        //设置游戏对象每帧绕Z轴旋转1度
        transform.Rotate(new Vector3(0, 0, 1), rotateSpace);
    }
}
