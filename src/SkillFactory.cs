/*
 * Creates a SkillBase subclass from a type name through reflection and caches each resolved Type
 * in a static Hashtable. A name that resolves to no type, or to a type that is not a SkillBase,
 * returns null. Any exception is logged and also gives null.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkillFactory : MonoBehaviour
{
    private static Hashtable lookUpType = new Hashtable();//每次查找时候先从哈希值表中查找，已经加载过的类型，不用再反射

    public static SkillBase Create(string name)
    {
        SkillBase myScript = null;
        try
        {
            Type type = (Type)lookUpType[name];
            lock (lookUpType)
            {
                if (type == null)
                {
                    // Type.GetType with a bare name such as "Skill3" searches only the calling
                    // assembly and mscorlib. A null result is stored too, so the lookup is retried
                    // on the next call.
                    type = Type.GetType(name);
                    lookUpType[name] = type;
                }
            }
            if (type != null)
            {
                myScript = Activator.CreateInstance(type) as SkillBase;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(string.Format("创建剧情命令{0}，失败！！", ex.Message));
        }
        return myScript;
    }
}
