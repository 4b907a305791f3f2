/*
 * Stores and edits the application's session and report settings as small XML files in a settings
 * folder, and checks user credentials against a remote list. Session values (user, tenant, domain,
 * passhash) live in sla.xml and are written whole by writePRTGSession, read by getPRTGSession, and
 * patched field by field by the change methods. Report layout values (logo, title, header, footer)
 * live in config.xml and are created by writeConfigSettings, read by GetConfigSettings, and
 * patched by saveLogoRoute and the changeReport/changeFooter methods. Each patch method loads the
 * full document, edits one attribute in place and saves the whole file back.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using HtmlAgilityPack;

namespace Evbefen
{
  class SystemConf
  {
    /// <summary>
    /// Shared path holder that each method overwrites with its own target file just before use, so
    /// its value only reflects the last call.
    /// </summary>
    string settings;
    /// <summary>
    /// Streams sla.xml and takes the attribute of each matching element, so a later duplicate
    /// element overwrites an earlier one. A matching element that lacks its attribute yields null,
    /// and a missing file leaves all four values as empty strings.
    /// </summary>
    public (string domain, string username, string passhash, string tenant) getPRTGSession()
    {
      string domain = "";
      string username = "";
      string passhash = "";
      string tenant = "";
      settings = GetXMLFile("sla.xml");
      if (File.Exists(settings))
      {
        XmlReader reader = new XmlTextReader(settings);
        while (reader.Read())
        {
          if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "user"))
          {
            username = reader.GetAttribute("username");
          }
          else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "domain"))
          {
            domain = reader.GetAttribute("domain");
          }
          else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "tenant"))
          {
            tenant = reader.GetAttribute("tenant");
          }
          else if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "passhash"))
          {
            passhash = reader.GetAttribute("passhash");
          }
        }
        reader.Close();
      }

      return (domain, username, passhash, tenant);
    }
    /// <summary>
    /// Returns the File.Exists result for the given path, so a directory path or null gives false.
    /// The parameter shadows the field, so the field is not touched.
    /// </summary>
    public bool checkStateSession(string settings)
    {
      bool sessionState;
      sessionState = File.Exists(settings);
      if (sessionState == true)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Builds the default config.xml: a logo route under the current working directory and empty
    /// title, header and footer text.
    /// </summary>
    public void writeConfigSettings()
    {
      XmlDocument doc = new XmlDocument();
      XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
      // DocumentElement is still null here, so InsertBefore places the declaration as the first
      // node, ahead of the Config root appended next.
      XmlElement root = doc.DocumentElement;
      //Insert the new node before the root node
      doc.InsertBefore(xmlDeclaration, root);
      XmlElement configElem = doc.CreateElement("Config");
      doc.AppendChild(configElem);

      XmlElement logoElem = doc.CreateElement("logo");
      XmlAttribute routeAtt = doc.CreateAttribute("route");
      routeAtt.Value = System.IO.Path.Combine(Environment.CurrentDirectory, @"Aspects\renrotixLogo.jpeg");
      logoElem.Attributes.Append(routeAtt);
      configElem.AppendChild(logoElem);

      XmlElement titleElem = doc.CreateElement("title");
      XmlAttribute titleAtt = doc.CreateAttribute("text");
      titleAtt.Value = "";
      titleElem.Attributes.Append(titleAtt);
      configElem.AppendChild(titleElem);

      XmlElement headerElem = doc.CreateElement("header");
      XmlAttribute headAtt = doc.CreateAttribute("text");
      headAtt.Value = "";
      headerElem.Attributes.Append(headAtt);
      configElem.AppendChild(headerElem);

      XmlElement footerElem = doc.CreateElement("footer");
      XmlAttribute footAtt = doc.CreateAttribute("text");
      footAtt.Value = "";
      footerElem.Attributes.Append(footAtt);
      configElem.AppendChild(footerElem);

      SaveXMLFile(doc, "config.xml");
    }

    /// <summary>
    /// Creates the settings folder under the application base directory if needed, then overwrites
    /// any existing file of that name.
    /// </summary>
    private void SaveXMLFile(XmlDocument document, string filename)
    {

      string path = System.AppDomain.CurrentDomain.BaseDirectory;
      if (!Directory.Exists(path + "\\settings"))
        Directory.CreateDirectory(path + "\\settings");

      document.Save(path + @"\settings\" + filename);

    }

    public void writePRTGSession(TextBox server, TextBox user, TextBox password)
    {
      XmlDocument doc = new XmlDocument();
      XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
      XmlElement root = doc.DocumentElement;
      //Insert the new node before the root node
      doc.InsertBefore(xmlDeclaration, root);
      XmlElement settingsElem = doc.CreateElement("AppSettings");
      doc.AppendChild(settingsElem);
      XmlElement userElem = doc.CreateElement("user");
      XmlAttribute userAtt = doc.CreateAttribute("username");
      userAtt.Value = user.Text;
      userElem.Attributes.Append(userAtt);
      settingsElem.AppendChild(userElem);

      XmlElement tenantElem = doc.CreateElement("tenant");
      XmlAttribute tenantAtt = doc.CreateAttribute("tenant");
      tenantAtt.Value = server.Text;
      tenantElem.Attributes.Append(tenantAtt);
      settingsElem.AppendChild(tenantElem);

      XmlElement domainElem = doc.CreateElement("domain");
      XmlAttribute domainAtt = doc.CreateAttribute("domain");
      domainAtt.Value = "https://" + server.Text;
      domainElem.Attributes.Append(domainAtt);
      settingsElem.AppendChild(domainElem);

      XmlElement passhashElem = doc.CreateElement("passhash");
      XmlAttribute passhashAtt = doc.CreateAttribute("passhash");
      passhashAtt.Value = password.Text;
      passhashElem.Attributes.Append(passhashAtt);
      settingsElem.AppendChild(passhashElem);

      SaveXMLFile(doc, "sla.xml");
    }

    /// <summary>
    /// Rewrites the username attribute on every direct child element named user, then saves the
    /// whole document. XmlDocument.Load throws if sla.xml does not exist.
    /// </summary>
    public void changeUser(string user)
    {
      settings = GetXMLFile("sla.xml");
      XmlDocument doc = new XmlDocument();
      doc.Load(settings);

      foreach (XmlElement element in doc.DocumentElement)
      {
        if (element.Name.Equals("user"))
        {
          foreach (XmlAttribute att in element.Attributes)
          {
            if (att.Name == "username")
            {
              att.Value = user;
              break;
            }
          }
        }

      }
      SaveXMLFile(doc, "sla.xml");
    }

    private string GetXMLFile(string filename)
    {
      return System.AppDomain.CurrentDomain.BaseDirectory + @"\settings\" + filename;
    }




    /// <summary>
    /// Same load, patch and save pattern as changeUser, applied to the passhash attribute.
    /// </summary>
    public void changePass(string pass)
    {
      settings = GetXMLFile("sla.xml");
      XmlDocument doc = new XmlDocument();
      doc.Load(settings);

      foreach (XmlElement element in doc.DocumentElement)
      {
        if (element.Name.Equals("passhash"))
        {
          foreach (XmlAttribute att in element.Attributes)
          {
            if (att.Name == "passhash")
            {
              att.Value = pass;
              break;
            }
          }
        }

      }
      SaveXMLFile(doc, "sla.xml");

    }

    public void changeTenant(string tenant)
    {
      settings = GetXMLFile("sla.xml");
      XmlDocument doc = new XmlDocument();
      doc.Load(settings);

      foreach (XmlElement element in doc.DocumentElement)
      {
        if (element.Name.Equals("tenant"))
        {
          foreach (XmlAttribute att in element.Attributes)
          {
            if (att.Name == "tenant")
            {
              att.Value = tenant;
            }
          }
        }
        if (element.Name.Equals("domain"))
        {
          foreach (XmlAttribute att in element.Attributes)
          {
            if (att.Name == "domain")
            {
              att.Value = "https://" + tenant + ".fenvoza.com";
            }
          }
        }

      }
      SaveXMLFile(doc, "sla.xml");
    }



    /// <summary>
    /// Reads config.xml from the folder of the executing assembly rather than the base directory.
    /// Any exception while reading closes the reader, regenerates the default file, logs the
    /// message and returns null, so callers must handle a null result.
    /// </summary>
    public ConfigSettings GetConfigSettings()
    {
      string logoRoute = "";
      string title = "";
      string header = "";
      string footer = "";
      settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"settings\config.xml");
      XmlReader reader = new XmlTextReader(settings);
      try
      {
        while (reader.Read())
        {
          if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "logo"))
          {
            logoRoute = reader.GetAttribute("route");
          }
          if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "title"))
          {
            title = reader.GetAttribute("text");
          }
          if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "header"))
          {
            header = reader.GetAttribute("text");
          }
          if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "footer"))
          {
            footer = reader.GetAttribute("text");
          }
        }
        reader.Close();
        return new ConfigSettings(logoRoute, title, header, footer);
      }
      catch (Exception ex)
      {
        reader.Close();
        //Create new configSettings file
        writeConfigSettings();
        Logs.Emit(ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Sets the logo route and saves back to the same path. There is no existence check, so a
    /// missing config.xml makes Load throw to the caller.
    /// </summary>
    public void saveLogoRoute(string route)
    {
      settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"settings\config.xml");
      XmlDocument doc = new XmlDocument();
      doc.Load(settings);

      foreach (XmlElement element in doc.DocumentElement)
      {
        if (element.Name.Equals("logo"))
        {

          foreach (XmlAttribute att in element.Attributes)
          {
            if (att.Name == "route")
            {
              att.Value = route;
              break;
            }
          }
        }
      }
      doc.Save(settings);
    }

    /// <summary>
    /// Returns false when config.xml is missing or any step throws, and true after the title is
    /// saved. The path is logged on every call.
    /// </summary>
    public bool changeReportTitle(string title)
    {
      try
      {

        settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"settings\config.xml");

        Logs.Emit(" config.xml path: " + settings);
        if (!string.IsNullOrEmpty(settings) && File.Exists(settings))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(settings);

          foreach (XmlElement element in doc.DocumentElement)
          {
            if (element.Name.Equals("title"))
            {
              foreach (XmlAttribute att in element.Attributes)
              {
                if (att.Name == "text")
                {
                  att.Value = title;
                  break;
                }
              }
            }
          }
          doc.Save(settings);
          return true;
        }
        else
          return false;

      }
      catch (Exception ex)
      {

        Logs.Emit("Exception in changeReportTitle, message: " + ex.Message);
        return false;
      }

    }
    /// <summary>
    /// Same pattern as changeReportTitle, applied to the header element's text attribute.
    /// </summary>
    public bool changeReportHeader(string header)
    {
      try
      {

        settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"settings\config.xml");

        Logs.Emit(" config.xml path: " + settings);
        if (!string.IsNullOrEmpty(settings) && File.Exists(settings))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(settings);

          foreach (XmlElement element in doc.DocumentElement)
          {
            if (element.Name.Equals("header"))
            {
              foreach (XmlAttribute att in element.Attributes)
              {
                if (att.Name == "text")
                {
                  att.Value = header;
                  break;
                }
              }
            }
          }
          doc.Save(settings);
          return true;
        }
        else
          return false;

      }
      catch (Exception ex)
      {

        Logs.Emit("Exception in changeReportTitle, message: " + ex.Message);
        return false;
      }

    }
    /// <summary>
    /// Same pattern as changeReportTitle, applied to the footer element's text attribute.
    /// </summary>
    public bool changeFooter(string footer)
    {
      try
      {

        settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"settings\config.xml");

        Logs.Emit(" config.xml path: " + settings);
        if (!string.IsNullOrEmpty(settings) && File.Exists(settings))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(settings);

          foreach (XmlElement element in doc.DocumentElement)
          {
            if (element.Name.Equals("footer"))
            {
              foreach (XmlAttribute att in element.Attributes)
              {
                if (att.Name == "text")
                {
                  att.Value = footer;
                  break;
                }
              }
            }
          }
          doc.Save(settings);
          return true;
        }
        else
          return false;

      }
      catch (Exception ex)
      {

        Logs.Emit("Exception in changeReportTitle, message: " + ex.Message);
        return false;
      }

    }

    /// <summary>
    /// Returns the MD5 hash of the ASCII bytes of the text as 32 lowercase hex characters.
    /// ASCIIEncoding replaces non-ASCII characters with '?', so such inputs hash as if they held
    /// '?'.
    /// </summary>
    public string Encryption(string text)
    {
      //Encriptar a MD5
      MD5 md5 = MD5.Create();
      ASCIIEncoding encode = new ASCIIEncoding();
      byte[] array = null;
      StringBuilder strBuilder = new StringBuilder();
      array = md5.ComputeHash(encode.GetBytes(text));
      for (int i = 0; i < array.Length; i++)
      {
        // The x2 format pads each byte to two digits, so byte 10 becomes "0a" and the length stays
        // fixed.
        strBuilder.AppendFormat("{0:x2}", array[i]);
      }
      return strBuilder.ToString();
    }

    /// <summary>
    /// Fetches a remote page, splits its HTML on '\n' and checks whether any whole line equals the
    /// hash of user, pass and instance joined with no separator. A line with a trailing '\r' or
    /// spaces never matches, and the loop returns at the first match.
    /// </summary>
    public bool UserExists(string user, string pass, string instance)
    {
      HtmlWeb web = new HtmlWeb();


      var htmlDoc = web.Load("https://renrotix.com/slacalculator.html");
      string[] Lines = htmlDoc.DocumentNode.InnerHtml.Split('\n');
      //Buscar la encriptacion de user en el servidor
      string userEncrypted = Encryption(user + pass + instance);

      bool coincidences = false;
      foreach (string line in Lines)
      {
        if (userEncrypted.Equals(line))
        {
          coincidences = true;
          return coincidences;
        }
      }
      return coincidences;

    }
    /// <summary>
    /// Resolves the name against the assembly folder. A null name becomes "", which resolves to the
    /// folder itself, and File.Exists returns false for a folder.
    /// </summary>
    public bool existingFile(string name)
    {
      string settings = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), name ?? "");

      bool sessionState;
      sessionState = checkStateSession(settings);
      if (sessionState == false)
      {
        return false;
      }
      else
      {
        return true;
      }
    }
  }
}
