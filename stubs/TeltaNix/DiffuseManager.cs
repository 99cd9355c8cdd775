// Plain stand-in for the publisher's cross-promotion ads (TeltaNix.DiffuseX.DiffuseManager): it shows nothing.
namespace TeltaNix.DiffuseX
{
    public class DiffuseManager
    {
        public static readonly DiffuseManager instance = new DiffuseManager();

        // Nothing is shown, so the caller falls back to its own ad.
        public bool Diffuse(DiffuseResponse response, int count) { return false; }

        public void ShowThumb(ThumbPosition position) { }

        public void HideThumb() { }
    }
}
