using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

public sealed partial class FileUploader
{
  /// <summary>
  /// Cancel sets this flag and nothing here clears it, so every later Upload on the same instance
  /// sends no body and fetches no response.
  /// </summary>
  private bool prvStop;
  private String prvAccount;
  private String prvCSRF;
  public float progressPercent;

  /// <summary>
  /// HttpWebRequest treats -1 as an infinite timeout.
  /// </summary>
  private int prvTimeout = -1;
  /// <summary>
  /// Script names are appended directly, so an override must end with a slash.
  /// </summary>
  private static readonly String prvServer = Environment.GetEnvironmentVariable("RR2_UPLOAD_SERVER") ?? "https://evnonex.example/listviewer/scripts/";
  public FileUploader()
  {
  }

  public void SetTimeout(int xTimeout)
  {
    prvTimeout = xTimeout;
  }

  public int GetTimeout()
  {
    return prvTimeout;
  }

  /// <summary>
  /// Returns true only if a response line reads exactly "CSRFToken=value". Any exception returns
  /// false. The account is stored for Upload's query string even when this fails.
  /// </summary>
  public bool RequestToken(String account, String cred)
  {
    bool res = false;
    prvAccount = account;
    progressPercent = 0.0f;

    try
    {
      using (System.Net.WebClient wc = new System.Net.WebClient())
      {
        wc.Headers.Add("User-Agent", "RR2");
        String response = wc.UploadString(prvServer + "authenticate.php", String.Format("uiface={0}&cred={1}", Uri.EscapeDataString(account), Uri.EscapeDataString(cred)));

        // gotta parse this
        String[] outKVP;
        foreach (var s in response.Split('\n'))
        {
          outKVP = s.Split('=');
          // A value containing '=' splits into more than two parts and is skipped. If several
          // lines match, the last one wins.
          if (outKVP.Length == 2 && outKVP[0] == "CSRFToken")
          {
            prvCSRF = outKVP[1];
            res = true;
          }
        }
      }
    }
    catch (Exception xEx)
    {
    }

    return res;
  }

  /// <summary>
  /// Boundary lines in the body carry two more dashes than the boundary declared in the
  /// Content-Type, because multipart requires a "--" prefix.
  /// </summary>
  private String prepFormData(String account, String credential, UploadCategory category, String filename, bool append)
  {
    StringBuilder sb = new StringBuilder("-----------------30254859686796430374008922201");
    sb.Append("\r\n");
    sb.Append("Content-Disposition: form-data; name=\"uiface\"");
    sb.Append("\r\n\r\n");
    sb.Append(ResourceStrings.LoadStringResource(1183608227));
    sb.AppendFormat("{0}", account);
    sb.AppendFormat("\r\n-----------------30254859686796430374008922201\r\nContent-Disposition: form-data; name=\"cred\"\r\n\r\n{0}", credential);
    sb.AppendFormat("\r\n-----------------30254859686796430374008922201\r\nContent-Disposition: form-data; name=\"replace\"\r\n\r\n{0}", ResourceStrings.LoadStringResource(1183608013));
    if (append)
      sb.Append(ResourceStrings.LoadStringResource(1183608017));
    sb.Append(ResourceStrings.LoadStringResource(1183608043));
    sb.Append(ResourceStrings.LoadStringResource(1183607810));
    sb.Append(ResourceStrings.LoadStringResource(1183607827));
    sb.Append(ResourceStrings.LoadStringResource(1183607851));
    sb.Append(ResourceStrings.LoadStringResource(1183607885));

    return sb.ToString();
  }

  public void Cancel()
  {
    // The upload loop stops before its next chunk, and the 1 ms timeout is applied when the
    // request is aborted.
    prvStop = true;
    SetTimeout(1);
  }

  public bool Upload(String account, String credential, UploadCategory category, String filename, bool append, out String msgResponse)
  {
    bool ret = false;
    msgResponse = String.Empty;
    progressPercent = 0.0f;

    byte[] hdrData = Encoding.UTF8.GetBytes(prepFormData(account, credential, category, filename, append));
    byte[] ftrData = Encoding.UTF8.GetBytes("\r\n-----------------30254859686796430374008922201--\r\n");  //  END OF FORM DATA

    FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
    long szFile = fs.Length;

    // Write buffering is off, so this must equal the exact bytes written. The header and footer
    // are counted in UTF-8 bytes, not characters. For example, 300 + 1,000,000 + 50 gives
    // 1,000,350.
    long rqLen = hdrData.Length + szFile + ftrData.Length;

    System.Net.HttpWebRequest rq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(
      String.Format("{0}datasvc.php?uiface={1}", prvServer, Uri.EscapeDataString(prvAccount)));

    rq.Method = "POST";
    rq.ContentType = String.Format("multipart/form-data; boundary=---------------{0}", "30254859686796430374008922201");
    rq.ContentLength = rqLen;
    rq.Timeout = GetTimeout();
    rq.Headers.Add("Origin", "file://");
    rq.Headers.Add("X-CSRFToken", "CSRFToken=" + prvCSRF);
    rq.Headers.Add("Content-Disposition", System.Uri.EscapeUriString(Path.GetFileName(filename)));
    rq.AllowWriteStreamBuffering = false;


    Stream stream = rq.GetRequestStream();
    try
    {
      if (!prvStop)
      {
        stream.WriteTimeout = GetTimeout();
        stream.Write(hdrData, 0, hdrData.Length);

        int chunk = 65536; // 1024*64
        byte[] buff = new byte[chunk];
        long bytesRead = 0;

        while (!prvStop && bytesRead < szFile)
        {
          // Progress is taken before each chunk, so it stays below 100 until the whole file is
          // sent. For example, 131072 of 262144 gives 50.
          progressPercent = (float)((float)bytesRead / (float)szFile * (float)100.0f);

          int nChunk = chunk;
          // The last chunk is trimmed so no read passes szFile. For example, with szFile 100000
          // and bytesRead 65536, nChunk is 34464.
          if (((nChunk + bytesRead) >= szFile) && (szFile >= bytesRead))
          {
            nChunk = (int)(szFile - bytesRead);
          }

          int nRead = fs.Read(buff, 0, nChunk);
          // A read that returns nothing before szFile is reached stops the upload, and no response
          // is requested.
          if (nRead <= 0)
          {
            prvStop = true;
            msgResponse = "File Read Error - cannot upload";
            ret = false;
            MessageBox.Show(ResourceStrings.LoadStringResource(1183608545), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;
          }

          stream.Flush();
          stream.Write(buff, 0, nRead);
          bytesRead += nRead;
        }

        fs.Close();

        stream.Flush();
        // The footer is still written after a cancel or a read failure.
        stream.Write(ftrData, 0, ftrData.Length);
        stream.Close();

        if (bytesRead >= szFile)
        {
          progressPercent = (float)100.0f;
        }
      }

      if (!prvStop)
      {
        // The response body is not read, so any success status gives the fixed message. An error
        // status throws WebException, handled below.
        System.Net.WebResponse rp = rq.GetResponse();
        using (Stream responseStream = rp.GetResponseStream())
        {
          StreamReader reader = new StreamReader(responseStream);
          msgResponse = "Upload Complete! Check your spreadsheet for RAM!";
          reader.Close();
          reader.Dispose();
          ret = true;
          responseStream.Close();
        }

        rp.Close();
      }

      // as a courtesy, set connection timeout to 1 ms
      if (prvStop && rq != null)
      {
        rq.Timeout = GetTimeout();
        rq.Abort();
      }
    }
    catch (System.Net.WebException E)
    {
      // The server's error body becomes the message returned to the caller.
      if (E.Response != null)
      {
        StreamReader reader = new StreamReader(E.Response.GetResponseStream());
        msgResponse = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
      }
      ret = false;
    }

    if (fs != null)
    {
      fs.Close();
      fs.Dispose();
      fs = null;
    }

    if (stream != null)
    {
      stream.Close();
      stream.Dispose();
      stream = null;
    }

    return ret;
  }
}
