namespace update.Crm.Contracts
{
  /// <summary>
  /// Represents an image entity.
  /// </summary>
  public interface IImageData
  {
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Gets or sets the format.
    /// </summary>
    string Format { get; set; }

    /// <summary>
    /// Gets or sets the base64 encoded image data.
    /// </summary>
    string Base64 { get; set; }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    int Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    int Height { get; set; }

    /// <summary>
    /// Gets or sets the size meaning the length of the base64 data.
    /// </summary>
    long Size { get; set; }
  }
}
