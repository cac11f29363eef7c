/// <summary>
/// The left, middle, and right stickes on a face.
/// This does not have <see cref="UnityEngine.MonoBehaviour"/> nor <see cref="UnityEngine.ScriptableObject"/>
/// inheritted, so this is not to be attatched to a <see cref="UnityEngine.GameObject"/>, used as a <see cref="UnityEngine.Component"/>,
/// nor stored as an <see cref="UnityEngine.ScriptableObject"/>.
/// </summary>
public struct EdgeStickers
{
    /// <summary>
    /// The left sticker of a face.
    /// </summary>
    public Sticker left;
    /// <summary>
    /// The middle sticker of a face.
    /// Should be parented directly to the face.
    /// </summary>
    public Sticker middle;
    /// <summary>
    /// The right sticker of a face.
    /// </summary>
    public Sticker right;

    /// <summary>
    /// Assigns the given stickers as they are, without taking parity into account.
    /// </summary>
    /// <param name="left">
    /// The left sticker of a face.
    /// </param>
    /// <param name="middle">
    /// The middle sticker of a face.
    /// </param>
    /// <param name="right">
    /// The right sticker of a face.
    /// </param>
    public EdgeStickers(Sticker left, Sticker middle, Sticker right)
    {
        // Stored exactly as passed, so the caller must already have ordered left and right for the
        // face's parity.
        this.left = left;
        this.middle = middle;
        this.right = right;
    }
    /// <summary>
    /// Used when the face in question can have a negative or positive parity. Swaps the left and right parameters if no negative parity is given.
    /// </summary>
    /// <param name="left">
    /// The left sticker of a face.
    /// </param>
    /// <param name="middle">
    /// The middle sticker of a face, and is not affected by parity.
    /// </param>
    /// <param name="right">
    /// The right sticker of a face.
    /// </param>
    /// <param name="parity">
    /// The parity of the face.
    /// </param>
    public EdgeStickers(Sticker left, Sticker middle, Sticker right, int parity)
    {
        // Only a parity of exactly -1 keeps left and right in place; 1, 0 or any other value swaps
        // them, so a positive face reads its edge mirrored.
        this.left = parity == -1 ? left : right;
        this.middle = middle;
        this.right = parity == -1 ? right : left;
    }
}
