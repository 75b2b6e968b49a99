namespace DexiUtils {

/// <summary>
/// Supports object drawing.
/// </summary>
public interface IRptImage
{
/// <summary>
/// Width and Height are read-only; producers decide the image size.
/// </summary>
int Width { get; }
int Height { get; }
string ImageType { get; }
string ImageString { get; }
} // IRptImage

}
