/*
 * Abstract base for cutscenes: subclasses implement Run with any parameters. Delete destroys the
 * whole GameObject, and ParentTo reparents it.
 */
using UnityEngine;

namespace SelneRa.SoccerHeroes.Cutscene
{
    public abstract class CutSceneBase : MonoBehaviour
    {
        public abstract void Run(params object[] parameters);

        public virtual void Delete()
        {
            Destroy(gameObject);
        }

        public virtual void ParentTo(Transform parent)
        {
            gameObject.transform.parent = parent;
        }
    }
}
