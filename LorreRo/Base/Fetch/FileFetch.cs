/*
 * Gets a source file to a local destination path by one of three routes: a plain file copy, an FTP
 * download or an HTTP download. Callers set SourceFile and DestinationFile (and Url, UserName and
 * Password for the network routes) and call GetDestFile(). The two-argument overload first stores
 * both paths into those same fields. Each subclass catches its errors and returns false, and the
 * base class does nothing and returns true.
 */
using System;
using System.Net;
using System.IO;

namespace LorreRo.Base.Fetch
{
    /// <summary>
    /// Names the three fetch routes, one for each subclass below.
    /// </summary>
    public enum FileFetchMode
    {
        Local,
        FTP,
        HTTP
    }
    
    //base fetch
    public class FileFetch
    {
        /// <summary>
        /// Source path for a local copy, or the file name appended to Url for a download.
        /// </summary>
        protected string _fromFile;
        protected string _toFile;
        protected string _Url;
        protected string _UserName;
        protected string _Password;

        public virtual bool GetDestFile() { return true; }
        public virtual bool GetDestFile(string from,string to) { return true ; }

        public string SourceFile { set { this._fromFile = value; } get { return this._fromFile; } }
        public string DestinationFile { set { this._toFile = value; } get { return this._toFile; } }
        public string Url { set { this._Url = value; } get { return this._Url; } }
        public string UserName { set { this._UserName = value; } get { return this._UserName; } }
        public string Password { set { this._Password = value; } get { return this._Password; } }

        /// <summary>
        /// Appends a slash unless the name already ends in one, so Url "files" and source "a.csv"
        /// join as "files/a.csv". An empty or null name throws, and the download methods catch that
        /// and return false.
        /// </summary>
        protected string CheckUrlName(string urlName)
        {
            string ret = urlName;
            if ( ! string.Equals(ret.Substring(ret.Length -1,1),"/") )
            {
                ret += "/";
            }
            return ret;
        }
    }
    //copy for local file
    public class LocalFileFetch : FileFetch
    {
        public override bool GetDestFile()
        {
            if (string.IsNullOrEmpty(_fromFile)) { return false; }
            if (!File.Exists(_fromFile)) { return false; }

            // With no destination, the source file is used where it is, and DestinationFile then
            // reports the source path.
            if (string.IsNullOrEmpty(_toFile)) 
            {
                _toFile = _fromFile;
                return true;
            }
            try
            {
                
                // Overwrites an existing destination; any copy error becomes false.
                File.Copy(_fromFile, _toFile, true);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public override bool GetDestFile(string from, string to)
        {
            this._fromFile = from;
            this._toFile = to;
            return this.GetDestFile();
        }
    }
    //download from ftp server
    public class FTPFileFetch : FileFetch
    {
        private bool DownloadFileFromFTP()
        {
            try
            {
                // The URL is the slash-terminated Url followed by the source name, and credentials
                // are set from UserName and Password every time.
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(string.Format("{0}{1}", CheckUrlName( _Url) ,_fromFile));
                ftpRequest.Credentials = new NetworkCredential(_UserName, _Password);

                using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    Stream receiveStream = response.GetResponseStream();

                    // The old file must go because FileMode.CreateNew below throws when the file
                    // exists. This runs only after the server has responded, so a failed request
                    // leaves the old file in place.
                    if (File.Exists(_toFile))
                    {  //if exists then delete it
                        File.Delete(_toFile);
                    }

                    byte[] b = new byte[4096];
                    using (FileStream fs = new FileStream(_toFile, FileMode.CreateNew))
                    {
                        int i = 0;
                        // Copies in 4096-byte chunks until Read returns 0, the end of the response
                        // stream.
                        do
                        {
                            i = receiveStream.Read(b, 0, b.Length);
                            if (i > 0)
                                fs.Write(b, 0, i);
                        } while (i > 0);

                    }
                    
                   
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public override bool GetDestFile()
        {
            return this.DownloadFileFromFTP();
        }

        public override bool GetDestFile(string from, string to)
        {
            this._fromFile = from;
            this._toFile = to;
            return this.DownloadFileFromFTP();
        }
    }


    //download from http
    public class HTTPFileFetch : FileFetch
    {
        private bool DownloadFileFromHttp()
        {
            try
            {
                // Here the existing destination is deleted before any request is made, so a failed
                // download does not leave the old file at that path.
                if (File.Exists(_toFile))
                {
                    File.Delete(_toFile);
                }
                using (System.Net.WebClient Client = new WebClient())
                {
                    Client.DownloadFile(CheckUrlName(_Url) + _fromFile, _toFile);
                }
                
            }
            catch
            {
                return false;
            }
            return true;
        }

        public override bool GetDestFile()
        {
            return this.DownloadFileFromHttp();
        }

        public  override  bool GetDestFile(string from, string to)
        {
            this._fromFile = from;
            this._toFile = to;
            return this.DownloadFileFromHttp();
        }
    }
}
