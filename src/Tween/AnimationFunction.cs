/*
 * Declares two delegate signatures: one takes any number of arguments, the other one float.
 */
using UnityEngine;

//动画委托回调
namespace Tween
{
    public delegate void AnimCallBack(params object[] arg);
    public delegate void AnimCustomMethodFloat(float data);
}
