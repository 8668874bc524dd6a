// Stand-in for Entitas.Unity: EntityLink ties a GameObject to an entity, retaining the entity while linked.
using UnityEngine;

namespace Entitas.Unity {

    public class EntityLink : MonoBehaviour {

        IEntity _entity;

        public IEntity entity { get { return _entity; } }

        public void Link(IEntity entity) {
            if (_entity != null) {
                throw new EntitasException("EntityLink is already linked to " + _entity + "!", "Unlink it before linking another entity.");
            }
            _entity = entity;
            _entity.Retain(this);
        }

        public void Unlink() {
            if (_entity == null) {
                throw new EntitasException("EntityLink is already unlinked!", "Link it to an entity before unlinking.");
            }
            _entity.Release(this);
            _entity = null;
        }

        public override string ToString() {
            return "EntityLink(" + gameObject.name + ")";
        }
    }

    public static class EntityLinkExtension {

        public static EntityLink GetEntityLink(this GameObject gameObject) {
            return gameObject.GetComponent<EntityLink>();
        }

        /// Adds an EntityLink when the object has none, then links it.
        public static EntityLink Link(this GameObject gameObject, IEntity entity) {
            var link = gameObject.GetEntityLink();
            if (link == null) {
                link = gameObject.AddComponent<EntityLink>();
            }
            link.Link(entity);
            return link;
        }

        public static void Unlink(this GameObject gameObject) {
            gameObject.GetEntityLink().Unlink();
        }
    }
}
