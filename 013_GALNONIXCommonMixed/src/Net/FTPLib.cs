using System;
using System.Net;
using System.IO;

namespace GALNONIX.Common.Mixed.Net;
public static class FTPLib
{
    /// <summary>
    /// Uploads a file to a specified FTP server.
    /// </summary>
    /// <param name="url">The FTP url to the destination folder e.g. ftp://server/folder0/folder1/ </param>
    /// <param name="fileSrc">The source file to upload</param>
    /// <param name="username">The FTP username</param>
    /// <param name="password">The FTP password for the specified user</param>
    /// <param name="passive">Sets the Passive property (default true)</param>
    /// <param name="binary">Sets the Binary property (default true)</param>
    /// <param name="keepAlive">Sets the KeepAlive property (default false)</param>
    public static FtpWebResponse UploadFileToFtp(string url, FileInfo fileSrc, string username, string password, bool passive = true, bool binary = true, bool keepAlive = false)
    {
        // Only the source file's name is used, not its folder, so the file lands directly in the
        // url folder.
        return UploadFileToFtp(url, fileSrc, fileSrc.Name, username, password, passive, binary, keepAlive);
    }
    /// <summary>
    /// Uploads a file to a specified FTP server.
    /// </summary>
    /// <param name="url">The FTP url to the destination folder e.g. ftp://server/folder0/folder1/ </param>
    /// <param name="fileSrc">The source file to upload</param>
    /// <param name="fileDstName">The destination file name</param>
    /// <param name="username">The FTP username</param>
    /// <param name="password">The FTP password for the specified user</param>
    /// <param name="passive">Sets the Passive property (default true)</param>
    /// <param name="binary">Sets the Binary property (default true)</param>
    /// <param name="keepAlive">Sets the KeepAlive property (default false)</param>
    public static FtpWebResponse UploadFileToFtp(string url, FileInfo fileSrc, string fileDstName, string username, string password, bool passive = true, bool binary = true, bool keepAlive = false)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create($"{url}{fileDstName}");
        request.Method = WebRequestMethods.Ftp.UploadFile;
        request.Credentials = new NetworkCredential(username, password);
        request.UsePassive = passive;
        request.UseBinary = binary;
        request.KeepAlive = keepAlive;
        // The local file must exist and be readable before any data is sent.
        using (var fileStream = File.OpenRead(fileSrc.FullName))
        {
            using (var requestStream = request.GetRequestStream())
            {
                // The whole file is copied into the request stream before any server reply is
                // read.
                fileStream.CopyTo(requestStream);
                requestStream.Close();
            }
        }

        // The server's reply is read only after the request stream is closed, so FTP errors on the
        // upload surface here as a WebException. The response is closed before it is returned, so
        // callers can read its status but not its stream.
        var response = (FtpWebResponse)request.GetResponse();
        response.Close();
        return response;
    }
    /// <summary>
    /// Downloads a file from a specified FTP server.
    /// </summary>
    /// <param name="url">The FTP url to the file e.g. ftp://server/folder0/file.txt </param>
    /// <param name="file">The destination file</param>
    /// <param name="username">The FTP username</param>
    /// <param name="password">The FTP password for the specified user</param>
    /// <param name="passive">Sets the Passive property (default true)</param>
    /// <param name="binary">Sets the Binary property (default true)</param>
    /// <param name="keepAlive">Sets the KeepAlive property (default false)</param>
    public static FtpWebResponse DownloadFileFromFtp(string url, FileInfo file, string username, string password, bool passive = true, bool binary = true, bool keepAlive = false)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
        request.Method = WebRequestMethods.Ftp.DownloadFile;
        request.Credentials = new NetworkCredential(username, password);
        request.UsePassive = passive;
        request.UseBinary = binary;
        request.KeepAlive = keepAlive;
        using (var stream = request.GetResponse().GetResponseStream())
        {
            // File.Create overwrites an existing local file, truncating it even if the copy later
            // fails.
            using (var fileStream = File.Create(file.FullName))
            {
                stream.CopyTo(fileStream);
            }
        }
        var response = (FtpWebResponse)request.GetResponse();
        response.Close();
        return response;
    }
}
