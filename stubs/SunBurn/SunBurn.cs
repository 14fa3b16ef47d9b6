// Plain stand-in for the SunBurn engine (SynapseGaming.LightingSystem): scene entities with a world transform and
// bounds, an object manager that keeps the entities submitted to the scene, and the render entity interface the
// scene states draw them through. No lighting, shadows or engine scenes.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SynapseGaming.LightingSystem.Core
{
    public enum DetailPreference
    {
        Low,
        Medium,
        High
    }

    public class BoundingVolume
    {
        public BoundingSphere BoundingSphere;
        public BoundingBox BoundingBox;
    }

    public class SceneEntity
    {
        private BoundingBox _objectBoundingBox;
        private BoundingSphere _objectBoundingSphere;

        public SceneEntity(string name, bool isStatic)
        {
        }

        public Matrix World { get; set; } = Matrix.Identity;

        public void CalculateBounds()
        {
            CalculateObjectBounds(ref _objectBoundingBox, ref _objectBoundingSphere);
        }

        protected virtual void CalculateObjectBounds(ref BoundingBox objectBoundingBox, ref BoundingSphere objectBoundingSphere)
        {
            objectBoundingBox = new BoundingBox();
            objectBoundingSphere = new BoundingSphere();
        }
    }

    /// <summary>
    /// The entities submitted to the scene, rendered in the order they were submitted.
    /// </summary>
    public class ObjectManager
    {
        internal readonly List<SceneEntity> Entities = new List<SceneEntity>();

        public void Submit(SceneEntity entity)
        {
            Entities.Add(entity);
        }

        public void Remove(SceneEntity entity)
        {
            Entities.Remove(entity);
        }
    }
}

namespace SynapseGaming.LightingSystem.Rendering
{
    public interface ISceneState
    {
        Matrix View { get; }
        Matrix Projection { get; }
    }

    /// <summary>
    /// An entity that draws itself; the scene skips it while it is not visible.
    /// </summary>
    public interface IRenderEntity
    {
        bool Visible { get; set; }
        void Render(ISceneState sceneState, GraphicsDevice graphicsDevice);
    }

    internal class SceneState : ISceneState
    {
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }
}

namespace SynapseGaming.LightingSystem.Effects
{
    public class SunBurnBasicEffect : BasicEffect
    {
        public SunBurnBasicEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
        }
    }
}
