/// <summary>
/// Resolves a stored partial URL to a video name on the device. Each read builds a
/// MediaNameReslove, prefers high resolution when AndroidMd5File reports its Uid short name exists,
/// then tries standard resolution, and otherwise returns null; a null PartialUrl also gives null.
/// </summary>
public class MovieInformation
{
    public string PartialUrl;

    public string UidFilename {
        get {
            if (PartialUrl == null) {
                return null;
            }

            var reslove = new MediaNameReslove (PartialUrl);

            if (AndroidMd5File.Exists (reslove.HighResolutionUidShortName())) {
                return reslove.HighResolutionUidShortName();
            }

            if (AndroidMd5File.Exists (reslove.StandardResolutionUidShortName())) {
                return reslove.StandardResolutionUidShortName();
            }

            return null;
        }
    }

    public string Filename {
        get {
            if (PartialUrl == null) {
                return null;
            }
            
            var reslove = new MediaNameReslove (PartialUrl);
            
            if (AndroidMd5File.Exists (reslove.HighResolutionUidShortName())) {
                // Both properties test the Uid short name, so Filename returns the plain name of
                // the resolution UidFilename picks, and the two are null together.
                return reslove.HighResolutionShortName();
            }
            
            if (AndroidMd5File.Exists (reslove.StandardResolutionUidShortName())) {
                return reslove.StandardResolutionShortName();
            }
            
            return null;
        }
    }
}
