/*
 * Borrows and returns string-to-object dictionaries through StackObjectPool; dictionaries returned
 * here are emptied before being pushed back.
 */
using System.Collections.Generic;

namespace Tween
{
    public class StackObjectDict {
        
        public static Dictionary<string, object> GetSODict()
        {

            return StackObjectPool<Dictionary<string, object>>.GetObject();

        }


        public static void PutSODict(Dictionary<string, object> dict)
        {

            dict.Clear();

            StackObjectPool<Dictionary<string, object>>.PutObject(dict);

        }

    }
}
