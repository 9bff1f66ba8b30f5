/*
 * Plays one-shot iTween punch or shake tweens on a GameObject. UseEffect maps a ModelEffectType to
 * one of six private helpers. Each helper builds an iTween argument Hashtable holding the caller's
 * amount and duration, no looping, and an "AnimationEnd" completion message, then passes it to the
 * matching iTween call. Nothing is stored between calls, so each call only starts a new tween on
 * the target.
 */
using UnityEngine;
using System.Collections;

public class ModelEffects
{
        /// <summary>
        /// 动画类型
        /// </summary>
        public enum ModelEffectType : byte
        {
            /// <summary>
            /// 震荡位置
            /// </summary>
            PunchPosition,
            /// <summary>
            /// 震荡旋转值
            /// </summary>
            PunchRotation,
            /// <summary>
            /// 震荡缩放
            /// </summary>
            PunchScale,
            /// <summary>
            /// 摇晃位置
            /// </summary>
            ShakePoint,
            /// <summary>
            /// 摇晃旋转
            /// </summary>
            ShakeRotate,
            /// <summary>
            /// 摇晃缩放
            /// </summary>
            ShakeScale
        }


        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="type">特效类型</param>
        /// <param name="targetObj">目标对象</param>
        /// <param name="amount">震动幅度(x,y,z)</param>
        /// <param name="time">震动时间 单位/s</param>
        public static void UseEffect(ModelEffectType type, GameObject targetObj, Vector3 amount, float time = 1)
        {
            // Each enum member maps to the helper of the same meaning, and ShakePoint is routed to
            // iTween.ShakePosition. A byte value cast to the enum outside the six defined members
            // falls to default and starts nothing.
            switch (type)
            {
                case ModelEffectType.PunchPosition:
                    PunchPosition(targetObj, amount, time);
                    break;
                case ModelEffectType.PunchRotation:
                    PunchRotation(targetObj, amount, time);
                    break;
                case ModelEffectType.PunchScale:
                    PunchScale(targetObj, amount, time);
                    break;
                case ModelEffectType.ShakePoint:
                    ShakePoint(targetObj, amount, time);
                    break;
                case ModelEffectType.ShakeRotate:
                    ShakeRotate(targetObj, amount, time);
                    break;
                case ModelEffectType.ShakeScale:
                    ShakeScale(targetObj, amount, time);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 震荡位置
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void PunchPosition(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            args.Add("time", time);
            // LoopType.none makes the tween run once over the given time instead of repeating.
            args.Add("loopType", iTween.LoopType.none);
            // When the tween ends, iTween sends this message name to the target object;
            // WoodenHorse defines an empty AnimationEnd to receive it.
            args.Add("oncomplete", "AnimationEnd");

            // A punch pushes the position by amount and springs back to the start over time
            // seconds. For example, amount (0,0.5,0) with time 1 bounces the object half a unit up
            // and settles within one second.
            iTween.PunchPosition(targetObj, args);
        }
        /// <summary>
        /// 震荡旋转值
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void PunchRotation(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            // Space.Self applies the rotation amount around the object's own axes rather than
            // world axes, so a tilted model wobbles relative to its own orientation.
            args.Add("space", Space.Self);
            args.Add("time", time);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("oncomplete", "AnimationEnd");

            iTween.PunchRotation(targetObj, args);
        }
        /// <summary>
        /// 震荡缩放
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void PunchScale(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            args.Add("time", time);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("oncomplete", "AnimationEnd");

            // The punch grows the scale by amount and then returns it to the starting scale.
            iTween.PunchScale(targetObj, args);
        }

        /// <summary>
        /// 摇晃位置
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void ShakePoint(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            // islocal makes the shake offset the local position, so a child object jitters
            // relative to its parent.
            args.Add("islocal", true);
            args.Add("time", time);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("oncomplete", "AnimationEnd");

            // The shake jitters the position within amount on each axis and returns it to the
            // start when time runs out.
            iTween.ShakePosition(targetObj, args);
        }
        /// <summary>
        /// 摇晃旋转
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void ShakeRotate(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            args.Add("space", Space.Self);
            args.Add("time", time);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("oncomplete", "AnimationEnd");

            // Like PunchRotation, the shake works in the object's own space, but it jitters
            // instead of springing back smoothly.
            iTween.ShakeRotation(targetObj, args);
        }
        /// <summary>
        /// 摇晃缩放
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="amount"></param>
        /// <param name="time"></param>
        static void ShakeScale(GameObject targetObj, Vector3 amount, float time = 1)
        {
            Hashtable args = new Hashtable();

            args.Add("amount", amount);
            args.Add("time", time);
            args.Add("loopType", iTween.LoopType.none);
            args.Add("oncomplete", "AnimationEnd");

            // The scale is jittered within amount and then restored to its starting value.
            iTween.ShakeScale(targetObj, args);
        }
    }
