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
    public class playerChoiceQuad : SceneEntity, IContentHost, IRenderEntity
    {
        /// <summary>
        /// Slot order sets the setTexture index: 0 rock, 1 paper, 2 scissors, 3 question mark.
        /// </summary>
        private Texture2D[] _texture;
        private Model _quad;
        private SunBurnBasicEffect _shader;
        private bool visible;

        public playerChoiceQuad()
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

            // Bounds come from the BoundingVolume stored in the first mesh's Tag; the cast throws
            // for any other Tag type.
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
            // Defaults are restored rather than the previous states, so earlier non-default
            // settings are not kept.
            graphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

        }

        /// <summary>
        /// Only stores a flag; nothing in this class reads it.
        /// </summary>
        public bool Visible { get { return visible; } set { visible = value; } }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            // load the required model and texture files.
            _texture = new Texture2D[4];
            _texture[0] = manager.Load<Texture2D>("Textures/rock");
            _texture[1] = manager.Load<Texture2D>("Textures/paper");
            _texture[2] = manager.Load<Texture2D>("Textures/scissors");
            _texture[3] = manager.Load<Texture2D>("Textures/questionMark");
            // Loaded before CalculateBounds so the bounds come from the model instead of the base
            // result.
            _quad = manager.Load<Model>("Models/Quad/Quad");

            // create the textured shader for this quad, starting with the question mark.
            _shader = new SunBurnBasicEffect(Application.GraphicsDeviceManager.GraphicsDevice)
            {
                TextureEnabled = true,
                Texture = _texture[3],
                Alpha = 1
            };
            // after model is decompressed by loading content we can compute the bounds
            CalculateBounds();
        }

        /// <summary>
        /// Selects the texture used from the next Render on; LoadContent must have run first, since
        /// _shader is created there.
        /// </summary>
        public void setTexture(int index)
        {
            // Out-of-range values fall back to the question mark instead of throwing, e.g.
            // setTexture(-1) or setTexture(4).
            if (index < 0 || index > 3)
                index = 3;
            _shader.Texture = _texture[index];
        }
        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
