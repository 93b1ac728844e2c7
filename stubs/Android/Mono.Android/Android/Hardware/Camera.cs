// Stand-in for Android.Hardware.Camera (Mono.Android): the device's camera. Taking a picture gives
// the app the photo the host hands in (Android.Host.Device.HandInPhoto), at once if one is waiting,
// otherwise when it comes.
using System;
using Android.Graphics;
using Android.Runtime;

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        Parameters parameters = new Parameters();
        bool released;

        Camera()
        {
        }

        /// <summary>
        /// Every call succeeds with a new camera in this stub; Android throws a RuntimeException
        /// when the camera cannot be connected, for example when it is in use.
        /// </summary>
        public static Camera Open() => new Camera();

        public Parameters GetParameters() => parameters;

        public void SetParameters(Parameters @params) => parameters = @params;

        public void SetPreviewTexture(SurfaceTexture surfaceTexture)
        {
        }

        public void SetDisplayOrientation(int degrees)
        {
        }

        /// <summary>
        /// The callback is dropped, so no preview frames ever arrive in this stub; Android calls it
        /// for each preview frame.
        /// </summary>
        public void SetPreviewCallback(IPreviewCallback cb)
        {
        }

        public void StartPreview() => Check();

        public void StopPreview()
        {
        }

        public void Lock() => Check();

        public void Release()
        {
            released = true;
            Host.Device.CancelPhotoRequests(this);
        }

        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
        {
            Check();
            Host.Device.RequestPhoto(this, "the camera takes a picture", bytes =>
            {
                if (released) return;
                shutter?.OnShutter();
                raw?.OnPictureTaken(null, this);
                jpeg?.OnPictureTaken(bytes, this);
            });
        }

        void Check()
        {
            if (released) throw new Java.Lang.RuntimeException("Camera is being used after Camera.release() was called");
        }

        public interface IPictureCallback : IJavaObject
        {
            void OnPictureTaken(byte[] data, Camera camera);
        }

        public interface IShutterCallback : IJavaObject
        {
            void OnShutter();
        }

        public interface IPreviewCallback : IJavaObject
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public class Parameters : Java.Lang.Object
        {
            internal Parameters()
            {
            }

            public string FocusMode { get; set; } = "auto";
        }
    }
}
