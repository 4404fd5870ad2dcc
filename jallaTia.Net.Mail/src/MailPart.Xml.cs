namespace jallaTia.Net.Mail
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;

	using jallaTia.Net.Mail.IO;

	public partial class MailPart
	{
		/// <summary>
		/// Loads the part from the XML that SerializeAsXML writes: the header elements, the
		/// encoded body in "mime:BODY" (CDATA or "Body-Content") and the sub-parts in "Parts".
		/// </summary>
		protected virtual void DeSerializeXml(XmlElement xMime)
		{
			m_headers.DeSerializeXml(xMime);
			ParseHeaders();

			m_bodyStream.SetLength(0);
			m_subParts.Clear();
			XmlElement xBody = xMime["mime:BODY"];
			if (xBody != null)
			{
				StringBuilder body = new StringBuilder();
				if (xBody["Body-Content"] != null)
					body.Append(xBody["Body-Content"].InnerText);
				else
					foreach (XmlNode n in xBody.ChildNodes)
						if (n is XmlCDataSection)
							body.Append(n.Value.Replace("]_]>", "]]>"));

				Encoding encoding = BodyEncoding;
				LoadBodyFromReader(new MessageReader(new MemoryStream(encoding.GetBytes(body.ToString())), encoding));

				if (xBody["Parts"] != null)
					foreach (XmlNode n in xBody["Parts"].ChildNodes)
					{
						if (n is XmlElement && n.Name == "MIME")
						{
							MailPart part = new MailPart(m_ownerMessage, this);
							part.DeSerializeXml((XmlElement)n);
							m_subParts.Add(part);
						}
					}
			}
			m_modified = true;
		}
	}
}
