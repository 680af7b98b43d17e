/*
 * Keeps reusable instances in one static stack per closed type T; GetObject pops the most recently
 * returned instance or constructs a new one, and PutObject pushes it back. Instances implementing
 * IStackObject get OnInit once when constructed, OnPop on every get, and OnPush on every put.
 */
using System.Collections;
using System.Collections.Generic;

namespace Tween
{
    public interface IStackObject
    {
        void OnPop();
        void OnPush();
        void OnInit();
    }

    public class StackObjectPool<T> where T : new()
    {
        /// <summary>
        /// 栈形式的对象缓冲池
        /// </summary>
        static Stack<T> stackPool = new Stack<T>();


        /// <summary>
        /// 获取
        /// </summary>
        public static T GetObject()
        {
            T obj;

            if (stackPool.Count > 0)
            {
                obj = stackPool.Pop();
            }
            else
            {
                obj = new T();

                IStackObject so = obj as IStackObject;

                if (so != null)
                {
                    so.OnInit();
                }
            }


            IStackObject so2 = obj as IStackObject;

            if (so2 != null)
            {
                so2.OnPop();
            }

            return obj;
        }


        /// <summary>
        /// 放回对象池。
        /// </summary>
        public static void PutObject(T obj)
        {

            IStackObject so = obj as IStackObject;

            if (so != null)
            {
                so.OnPush();
            }

            // The stack has no size cap, so it keeps every instance put back until it is taken
            // again.
            stackPool.Push(obj);

        }

    }
}
