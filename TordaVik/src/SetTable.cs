/*
 * Reads and writes settings in Set.xml in the program's start folder. Each key is an element under
 * the root whose first child holds the value, either directly as text or inside a child element.
 * Every getter and setter reloads the file into the shared document, and setters save at once, so
 * the file on disk is the only lasting state. AddKeyStr and AddKeyValue append new keys. Missing
 * files, keys or values come back as false, except in LoadHardXml, which lets errors through.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace TordaVik
{
   public class SetTable
    {
       /// <summary>
       /// With no resolver, external resources named in the file are not fetched while loading.
       /// </summary>
       System.Xml.XmlDocument document = new System.Xml.XmlDocument { XmlResolver = null };
       public void LoadHardXml()//载入
       {
           // The path is joined with a backslash, so it is built in Windows style.
           string xmlpath = Application.StartupPath + @"\Set.xml";
           document.Load(xmlpath);
       }

       /// <summary>
       /// On success keyValue gets the parsed number or 0; when false is returned it keeps its old
       /// value.
       /// </summary>
       public bool GetHardValue(string Keyname,ref int keyValue)
       {
           string createUserPath = Keyname;
           try
           {

               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               // Keyname is an XPath relative to the root, so "a/b" reaches a nested element; a
               // missing key gives null and the next line throws, giving false.
               System.Xml.XmlNode t_xn = document.DocumentElement.SelectSingleNode(createUserPath);
               // If the key holds text directly, FirstChild is that text node; if it wraps an
               // element, it is that element; InnerText works for both.
               System.Xml.XmlNode t_xn1 = t_xn.FirstChild;
               // Text that starts with a digit or minus sign but is not a whole integer (such as
               // "12a") throws in Convert and makes the method return false; empty or other text
               // gives 0 with a true result.
               if (t_xn1.InnerText.Length != 0 && (Char.IsDigit(t_xn1.InnerText[0]) || t_xn1.InnerText[0] == '-'))
               {
                   keyValue = System.Convert.ToInt32(t_xn1.InnerText);
                  
               }
               else
               {
                   keyValue = 0;
               }
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }
       /// <summary>
       /// Empty text gives null with true; on false keyValue is left unchanged.
       /// </summary>
       public bool GetHardString(string Keyname,ref string keyValue)
       {
           string createUserPath = Keyname;
           try
           {
               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               System.Xml.XmlNode t_xn = document.DocumentElement.SelectSingleNode(createUserPath);
               System.Xml.XmlNode t_xn1 = t_xn.FirstChild;
               if (t_xn1.InnerText.Length != 0)
               {
                   keyValue = t_xn1.InnerText;
               }
               else
               {
                   keyValue = null;
               }
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }


       /// <summary>
       /// 将主键值写入文件
       /// </summary>
       /// <param name="Keyname">主键名</param>
       /// <param name="KeyValue">保存内容</param>
       public bool SetHardValuestring(string Keyname,int KeyValue)
       {
           string createUserPath = Keyname;
           try
           {
               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               System.Xml.XmlNode t_xn = document.DocumentElement.SelectSingleNode(createUserPath);
               System.Xml.XmlNode t_xn1 = t_xn.FirstChild;
               // Setting InnerText replaces the first child's contents with the number, keeping
               // any wrapper element; a key with no children throws and gives false.
               t_xn1.InnerText = KeyValue.ToString();

               document.Save(xmlpath);
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }

       /// <summary>
       /// 将主键值写入文件
       /// </summary>
       /// <param name="Keyname">主键名</param>
       /// <param name="KeyValue">保存内容</param>
       public bool SetHardstring(string Keyname, string KeyValue)
       {
           string createUserPath = Keyname;
           try
           {
               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               System.Xml.XmlNode t_xn = document.DocumentElement.SelectSingleNode(createUserPath);
               System.Xml.XmlNode t_xn1 = t_xn.FirstChild;
               // A null KeyValue throws here and the method returns false without saving.
               t_xn1.InnerText = KeyValue.ToString();

               document.Save(xmlpath);
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }


       /// <summary>
       /// 主键名不能重复
       /// </summary>
       /// <param name="Keyname">主键名</param>
       /// <param name="KeyValue">内容</param>
       /// <returns></returns>
       public bool AddKeyStr(string Keyname, string KeyValue)
       {
           // Existing names are not checked: adding a name twice makes a second element, and
           // SelectSingleNode in the getters keeps finding the first one in document order.
           try
           {
               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               XmlElement root = document.DocumentElement;//查找到根节点
               // A Keyname that is not a valid XML element name throws here, giving false.
               XmlElement xe1 = document.CreateElement(Keyname);//创建元素
               XmlElement xe2 = document.CreateElement("bt");
               XmlText xe11 = document.CreateTextNode(KeyValue);//创建文本节点
               xe1.AppendChild(xe2);
               xe2.AppendChild(xe11);
               // Appends after the root's last child; with an empty root LastChild is null and the
               // new key goes in first.
               root.InsertAfter(xe1, root.LastChild);
               document.Save(xmlpath);
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }
       public bool AddKeyValue(string Keyname,int KeyValue)
       {
           try
           {
               string xmlpath = Application.StartupPath + @"\Set.xml";
               document.Load(xmlpath);
               XmlElement root = document.DocumentElement;//查找到根节点
               XmlElement xe1 = document.CreateElement(Keyname);//创建元素
               
               // Same layout as AddKeyStr but the wrapper element is "is" and the text is the
               // number, which GetHardValue can read back.
               XmlElement xe2 = document.CreateElement("is");
               XmlText xe11 = document.CreateTextNode(KeyValue.ToString());//创建文本节点
               xe1.AppendChild(xe2);
               xe2.AppendChild(xe11);
               root.InsertAfter(xe1, root.LastChild);
               document.Save(xmlpath);
               return true;
           }
           catch (Exception e)
           {
               return false;
           }
       }

    }
}
