using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
namespace PelveMex
{
	static class Xmlwrite
	{
		/// <summary>
		/// Every key in the buffer dictionary must also be a rule-names key; a missing one surfaces
		/// as SaveRuleToLibraryFailedException.
		/// </summary>
		public static void XMLDomMethodSerialize(FileStream f, Dictionary<string, string> ADFVersionBufferDictionary, Dictionary<string, List<string>> ADFVersionRuleNamesDictionary)
		{
			XmlTextWriter w = new XmlTextWriter(f, System.Text.Encoding.UTF8);
			try
			{
				// This is the way to customize your output.
				w.Formatting = Formatting.Indented;
				w.Indentation = 5; // The number of spaces to write for each level.
				// A default encoding is UTF-8.

				// Write a new XML document:
				//Start the file
				w.WriteStartDocument();
				//The root element
				w.WriteStartElement("ADFRuleLibrary");
				//Rule library version
				w.WriteAttributeString("version", "1.0");
				foreach (string key in ADFVersionBufferDictionary.Keys)
				{
					w.WriteStartElement("library");
					// Only the first six characters, trimmed, become the version; a key shorter
					// than six characters throws and is wrapped.
					w.WriteAttributeString("version", key.Substring(0,6).Trim());
					//Add the reference buffer
					w.WriteStartElement("adf-buffer");
					w.WriteString(ADFVersionBufferDictionary[key]);
					w.WriteEndElement();
					//Add a list of rule names 
					w.WriteStartElement("rule-names");
					foreach (var ruleName in ADFVersionRuleNamesDictionary[key])
					{
						w.WriteStartElement("rule-name");
						w.WriteString(ruleName);
						w.WriteEndElement();
					}
					w.WriteEndElement();
					//Close the library element
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.Flush();
				w.Close();
				f.Close();
			}
			catch (Exception Ex)
			{
				// IO failures reach the caller as IOException after closing the file; all others
				// are wrapped with the resource message.
				if (Ex is IOException)
				{
					try
					{
						f.Close();
						w.Close();
					}
					catch (Exception)
					{
						//Если при сохранении библиотеки произошло исключение ввода-вывода,
						//то пытаемся закрыть файл библиотеки.
						//Если при закрытии библиотеки произойдет ошибка, то вызывающей
						//подпрограмме возвращается общее исключение типа IOException.

						throw new IOException();
					}
					throw Ex;
				}
				else
				{
					throw new SaveRuleToLibraryFailedException(Properties.PelveMexRes.SavingRulesToTheLibr_Message + Ex.Message + " \n " + Ex.StackTrace, Ex);
				}
			}
		}//--------------------------------------------------------------------
	}
}
