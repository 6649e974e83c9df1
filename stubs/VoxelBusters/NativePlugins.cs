// Stand-in for the native camera plug-in (VoxelBusters.NativePlugins). The camera is a stand-in
// device: a pick waits until the host answers it with a photo of a given size or a cancel.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eImageSource
    {
        CAMERA
    }

    public enum ePickImageFinishReason
    {
        SELECTED,
        CANCELLED,
        FAILED
    }

    public class NPBinding
    {
        public static readonly MediaLibrary MediaLibrary = new MediaLibrary();
    }

    public class MediaLibrary
    {
        public delegate void PickImageCompletion(ePickImageFinishReason _reason, Texture2D _image);

        public bool hasCamera = true;
        PickImageCompletion pendingPick;

        public bool IsCameraSupported()
        {
            return hasCamera;
        }

        public void PickImage(eImageSource _source, float _scaleFactor, PickImageCompletion _onCompletion)
        {
            // Unlike the plug-in, which opens the device picker, this stub ignores _source and
            // _scaleFactor. It only stores the callback until TakePhoto or Cancel answers it.
            pendingPick = _onCompletion;
        }

        public void TakePhoto(int width, int height)
        {
            Answer(ePickImageFinishReason.SELECTED, new Texture2D(width, height));
        }

        public void Cancel()
        {
            Answer(ePickImageFinishReason.CANCELLED, null);
        }

        void Answer(ePickImageFinishReason reason, Texture2D image)
        {
            PickImageCompletion onCompletion = pendingPick;
            pendingPick = null;
            if (onCompletion != null)
            {
                onCompletion(reason, image);
            }
        }
    }

    public class AddressBookContact
    {
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : MonoBehaviour
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView
    {
    }
}
