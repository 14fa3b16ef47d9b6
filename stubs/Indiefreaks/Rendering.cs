// Stand-in for the Indiefreaks Game Framework's layers and cameras (Indiefreaks.Xna.Rendering): a layer is drawn
// by its state while visible; the camera manager keeps the camera the scene is rendered through.
using Microsoft.Xna.Framework;

namespace Indiefreaks.Xna.Rendering
{
    public abstract class Layer
    {
        public bool IsVisible { get; set; } = true;

        public virtual void BeginDraw(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}

namespace Indiefreaks.Xna.Rendering.Camera
{
    public class TargetCamera3D
    {
        private readonly float _aspectRatio;
        private readonly float _fieldOfView;
        private readonly float _nearPlaneDistance;
        private readonly float _farPlaneDistance;

        public TargetCamera3D(float aspectRatio, float fieldOfView, float nearPlaneDistance, float farPlaneDistance)
        {
            _aspectRatio = aspectRatio;
            _fieldOfView = fieldOfView;
            _nearPlaneDistance = nearPlaneDistance;
            _farPlaneDistance = farPlaneDistance;
        }

        public Vector3 Position { get; set; }

        public Vector3 TargetPosition { get; set; }

        internal Matrix View
        {
            get { return Matrix.CreateLookAt(Position, TargetPosition, Vector3.Up); }
        }

        internal Matrix Projection
        {
            get { return Matrix.CreatePerspectiveFieldOfView(_fieldOfView, _aspectRatio, _nearPlaneDistance, _farPlaneDistance); }
        }
    }

    public class CameraManager
    {
        internal TargetCamera3D ActiveCamera { get; private set; }

        public void Submit(TargetCamera3D camera)
        {
            ActiveCamera = camera;
        }
    }
}
