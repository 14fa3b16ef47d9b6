using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Rendering;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Scene entity that draws the pause texture on a quad model at 60% opacity.
    /// </summary>
    public class TransparentQuad : SceneEntity, IContentHost, IRenderEntity
    {
        private Texture2D _texture;
        private Model _quad;
        private SunBurnBasicEffect _shader;

        private bool visible;

        public TransparentQuad()
            : base("Transparent Quad", false)
        {
            Visible = true;
        }

        protected override void CalculateObjectBounds(ref BoundingBox objectBoundingBox, ref BoundingSphere objectBoundingSphere)
        {
            base.CalculateObjectBounds(ref objectBoundingBox, ref objectBoundingSphere);

            // bail out if the model is not yet loaded.
            if (_quad == null) return;

            // compute and return the bounding sphere and box
            BoundingVolume boundingVolume = (BoundingVolume)_quad.Meshes[0].Tag;

            // Only the first mesh's Tag is read, and it must hold a BoundingVolume or the cast
            // throws.
            objectBoundingSphere = boundingVolume.BoundingSphere;
            objectBoundingBox = boundingVolume.BoundingBox;
        }

        public void Render(ISceneState sceneState, GraphicsDevice graphicsDevice)
        {
            // configure the graphics device for alpha-blended, two-sided rendering
            graphicsDevice.RasterizerState = RasterizerState.CullNone;
            graphicsDevice.BlendState = BlendState.AlphaBlend;

            // set the transform matrices.
            _shader.View = sceneState.View;
            _shader.Projection = sceneState.Projection;
            // Reading the entity's World on every Render means moving the entity moves the quad.
            _shader.World = World;

            // assign the shader to all parts, then draw them.
            foreach (ModelMesh mesh in _quad.Meshes)
            {
                // assign shader to all parts contained by this mesh.
                foreach (var part in mesh.MeshParts)
                    part.Effect = _shader;

                // render the mesh.
                mesh.Draw();
            }

            // reset the graphics device to its default states
            graphicsDevice.BlendState = BlendState.Opaque;
            // Fixed defaults are restored, not the states in place before Render, so any other
            // earlier setting is not kept.
            graphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
        }

        /// <summary>
        /// Only stores the flag; nothing in this class reads it.
        /// </summary>
        public bool Visible { get { return visible; } set { visible = value; } }


        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            // load the required model and texture files.
            _texture = manager.Load<Texture2D>("Textures/pause");
            // Must be loaded before CalculateBounds, because the bounds calculation keeps the base
            // result while _quad is null.
            _quad = manager.Load<Model>("Models/Quad/Quad");

            // create the semi-transparent textured shader for this quad.
            _shader = new SunBurnBasicEffect(Application.GraphicsDeviceManager.GraphicsDevice)
                           {
                               TextureEnabled = true,
                               Texture = _texture,
                               Alpha = .6f
                           };


            // after model is decompressed by loading content we can compute the bounds
            CalculateBounds();
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
