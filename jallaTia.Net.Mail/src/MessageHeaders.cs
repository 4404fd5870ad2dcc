using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using jallaTia.Net.Mail.Utils;
using jallaTia.Net.Mail.IO;

namespace jallaTia.Net.Mail
{
	/// <summary>
	/// MessageHeaders is a collection of MessageHeader objects.
	/// </summary>
	[Serializable()]
	public class MessageHeaders : CollectionBase, ICloneable
	{
		/// <summary>
		/// Default line width used by the one- and two-argument FoldLine overloads; static, so
		/// changing MaxHeaderLength affects every collection.
		/// </summary>
		private static int m_MaxHeaderLength = 70;
		/// <summary>
		/// Set by every mutating method here; the Modified getter also reports changes made inside
		/// individual headers.
		/// </summary>
		private bool m_modified = false;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageHeaders()
		{			
		}

		#region properties implementation

		/// <summary>
		/// Gets or sets MessageHeader object by name. 
		/// </summary>
		/// <remarks>Returns null if no header with specified 'name' exists.</remarks>
		public MessageHeader this[string name] 
		{
			get
			{
				// Lookup is case-insensitive and returns only the first header with this name.
				int index = IndexOfName(name);
				if(index >= 0)
				{
					return (MessageHeader)this[index];
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Replaces only the first header with this name; when none exists the value is
				// appended instead.
				int index = IndexOfName(name);
				if(index >= 0)
				{
					this[index] = value;
				}
				else
				{
					this.Add(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets header by index.
		/// </summary>
		public MessageHeader this[int index] 
		{
			get
			{
				return (MessageHeader)base.InnerList[index];
			}
			set
			{
				base.InnerList[index] = value;
			}
		}

		/// <summary>
		/// Gets or sets maximum header length in chars.
		/// </summary>
		public static int MaxHeaderLength
		{
			get
			{
				return m_MaxHeaderLength;
			}
			set
			{
				m_MaxHeaderLength = value;
			}
		}

		#endregion

		#region method FoldLine

		/// <summary>
		/// Folds line.
		/// </summary>
		public static string FoldLine(string line)
		{
			return FoldLine(line,"\t",m_MaxHeaderLength);
		}

		/// <summary>
		/// Folds line.
		/// </summary>
		public static string FoldLine(string line, int maxLineLength)
		{
			return FoldLine(line,"\t",maxLineLength);
		}	

		/// <summary>
		/// Folds line.
		/// </summary>
		/// <param name="line"></param>
		/// <param name="foldChar"></param>
		/// <param name="maxLinelength"></param>
		/// <returns></returns>
		public static string FoldLine(string line,string foldChar,int maxLinelength)
		{
			// Appending an empty string turns a null foldChar into an empty string.
			foldChar = foldChar + "";
			int foldCharLength = (foldChar + "").Length;
            
			// Despite its name this is false only before the first line; after that every later
			// input line is prefixed with foldChar.
			bool isFirstLine = false;
			
			// Capacity of 1.5 times the input leaves room for the inserted line breaks and fold
			// characters.
			StringWriter retVal = new StringWriter(new System.Text.StringBuilder((int)(line.Length * 1.5))) { NewLine = "\r\n" };
			StringReader stReader = new StringReader(line);
			while(stReader.Peek() > -1)
			{				
				string line2 = stReader.ReadLine();
								
				if(isFirstLine){
					retVal.Write(foldChar);
				}

				isFirstLine = true;
				
				// We fold only really long lines, other lines write fully.
				if(line2.Length < maxLinelength){
					// Don't append line ending for last line.
					if(stReader.Peek() > -1){
						retVal.WriteLine(line2);
					}
					else{
						retVal.Write(line2);
					}                    
				}
				else{
					// Splitting on separators drops them, so they are copied back from line2 below
					// using pos1.
					string[] word = line2.Split(new char[]{' ','\t',',',';'});
					
					// pos1 tracks the offset in line2 so the separator after each word can be
					// recovered; pos2 tracks the width of the current output line.
					int pos1 = 0,pos2 = 0;
					for(int i=0;i<word.Length;i++)
					{
						// The first word is never moved to a new line, so a single word longer
						// than maxLinelength stays unbroken. For example, with a width of 10 and a
						// position of 8, a 3-letter word wraps because 8 + 3 >= 10.
						if(i > 0 && pos2 + word[i].Length >= maxLinelength)
						{
							retVal.WriteLine();
							retVal.Write(foldChar);
							// The new output line starts with foldChar, so its length counts
							// toward the width.
							pos2 = foldCharLength;
						}
                        
						retVal.Write(word[i]);
						pos2 += word[i].Length;
						pos1 += word[i].Length;
						
						if(i + 1 < word.Length)
						{
							// Writes the original separator (space, tab, comma or semicolon) that
							// followed this word, so the folded text keeps the same characters.
							retVal.Write(line2[pos1++]);
							pos2++;
						}
					}
					
					// Ending line.
					if(stReader.Peek() > -1)
					{
						// New line
						retVal.WriteLine();
					}
				}
			}

			return retVal.GetStringBuilder().ToString();
		}

		#endregion


		#region Interface ICloneable

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Clones this object.
		/// </summary>
		/// <returns></returns>
		public MessageHeaders Clone()
		{
			// Deep copy: each header is cloned, so edits to the copy do not touch this
			// collection's headers. The copy starts with Modified false unless the cloned headers
			// report otherwise.
			MessageHeaders retVal = new MessageHeaders();
			foreach(MessageHeader h in this){
				retVal.Add(h.Clone());
			}

			return retVal;
		}

		#endregion


		#region Methods

		/// <summary>
		/// Adds new header.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public int Add(string name,string value)
		{
			// Adds even when a header with this name already exists, so duplicates are allowed.
			m_modified = true;

			// create new header
			MessageHeader newHeader = new MessageHeader(string.Format("{0}: {1}",name,value));
			// add new header to collection
			return base.InnerList.Add(newHeader);
		}

		public int Add(MessageHeader header)
		{
			m_modified = true;

			return base.InnerList.Add(header);
		}

		/// <summary>
		/// Adds new header.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public int Add(string rawHeader)
		{
			m_modified = true;

			// create new header
			MessageHeader newHeader = new MessageHeader(rawHeader);
			// add new header to collection
			return base.InnerList.Add(newHeader);
		}

		/// <summary>
		/// Inserts new header to the specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="header"></param>
		/// <returns></returns>
		public void Insert(int index,MessageHeader header)
		{
			m_modified = true;
			
			base.InnerList.Insert(index,header);
		}

		/// <summary>
		/// Inserts new header to the specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public void Insert(int index,string name,string value)
		{
			m_modified = true;

			// create new header
			MessageHeader newHeader = new MessageHeader(string.Format("{0}: {1}",name,value));
			// add new header to collection
			base.InnerList.Insert(index,newHeader);
		}

		/// <summary>
		/// Inserts new header to the specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="rawHeader"></param>
		/// <returns></returns>
		public void Insert(int index,string rawHeader)
		{
			m_modified = true;
			
			// create new header
			MessageHeader newHeader = new MessageHeader(rawHeader);
			// add new header to collection
			base.InnerList.Insert(index,newHeader);
		}

		/// <summary>
		/// Removes specified header.
		/// </summary>
		/// <param name="name"></param>
		public void Remove(string name)
		{
			// Marks the collection modified even when no header matches.
			m_modified = true;
			
			// get header index
			int indexOfName = IndexOfName(name);
			if(indexOfName >= 0){
				// remove header
				base.InnerList.RemoveAt(indexOfName);
				// remove other headers with the same name
				Remove(name);
			}
		}

		/// <summary>
		/// Checks if collection contains header with specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool Contains(string name)
		{
			return IndexOfName(name) >= 0;
		}

		/// <summary>
		/// Gets attribute of specified header.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="attributeName"></param>
		/// <returns></returns>
		public string AttributeOf(string name,string attributeName)
		{
			MessageHeader h = this[name];
			if(h == null){
				// A missing header gives an empty string rather than null; callers cannot tell
				// absent from empty.
				return string.Empty;
			}
			else{
				return h.Attributes[attributeName];
			}
		}

		/// <summary>
		/// Gets Value of specified header.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string ValueOf(string name)
		{		
			MessageHeader h = this[name];
			if(h == null){
				return string.Empty;
			}
			else{
				return h.Value;
			}
		}

		/// <summary>
		/// Gets content of the specified header.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string ContentOf(string name)
		{		
			MessageHeader h = this[name];
			if(h == null){
				return string.Empty;
			}
			else{
				return h.Content;
			}
		}

		/// <summary>
		/// Sets header 'Value'.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public void SetValueOf(string name,string value)
		{
			MessageHeader h = this[name];
			if(h != null){
				h.Value = value;
			}
			else{
				this.Add(name,value);
			}
		}

		/// <summary>
		/// Sets header attribute value.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="attributeName"></param>
		/// <param name="value"></param>
		public void SetAttributeOf(string name,string attributeName,string value)
		{
			MessageHeader h = this[name];
			if(h != null){
				h.Attributes[attributeName] = value;
			}
			else{
				// With no existing header, a new header is created whose value holds just this
				// attribute.
				this.Add(name,string.Format("; {0}=\"{1}\"",attributeName,value));
			}
		}

		/// <summary>
		/// Clears header attributes.
		/// </summary>
		/// <param name="name"></param>
		public void ClearAttributes(string name)
		{
			MessageHeader h = this[name];
			if(h != null){
				h.Attributes.Clear();
			}
		}

		/// <summary>
		/// Gets the first header(zero based) with the specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public int IndexOfName(string name)
		{
			for(int i=0;i<this.Count;i++)
			{
				// Case-insensitive comparison under a fixed culture, so results do not depend on
				// the machine's current culture.
				if(string.Compare(name,this[i].Name,true,jallaTia.Net.Mail.Utils.MailUtils.EnglishCulture) == 0){
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Clears collection.
		/// </summary>
		public void Clear()
		{
			// Clearing an empty collection does not set the modified flag.
			if(this.Count > 0){
				m_modified = true;
			}

			base.InnerList.Clear();
		}

		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <returns></returns>
		public int IndexOf(MessageHeader header)
		{
			return base.InnerList.IndexOf(header);
		}

		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <param name="startIndex"></param>
		/// <returns></returns>
		public int IndexOf(MessageHeader header,int startIndex)
		{
			return base.InnerList.IndexOf(header,startIndex);
		}

		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <param name="startIndex"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public int IndexOf(MessageHeader header,int startIndex,int count)
		{
			return base.InnerList.IndexOf(header,startIndex,count);
		}

		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <returns></returns>
		public int LastIndexOf(MessageHeader header)
		{
			return base.InnerList.LastIndexOf(header);
		}
		
		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <param name="startIndex"></param>
		/// <returns></returns>
		public int LastIndexOf(MessageHeader header,int startIndex)
		{
			return base.InnerList.LastIndexOf(header,startIndex);
		}
		
		/// <summary>
		/// Gets the index of header. -1 if header isn't found.
		/// </summary>
		/// <param name="header"></param>
		/// <param name="startIndex"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public int LastIndexOf(MessageHeader header,int startIndex,int count)
		{
			return base.InnerList.LastIndexOf(header,startIndex,count);
		}
		
		/// <summary>
		/// Adds new domain object array to the arraylist.
		/// </summary>
		/// <param name="headers"></param>
		public void AddRange(MessageHeader[] headers)
		{
			m_modified = true;

			base.InnerList.AddRange(headers);
		}

		/// <summary>
		/// Adds new domains collection to the arraylist.
		/// </summary>
		/// <param name="headers"></param>
		public void AddRange(MessageHeaders headers)
		{
			m_modified = true;

			// The headers are added by reference, not cloned, so both collections share the same
			// objects.
			base.InnerList.AddRange(headers);
		}
		
		/// <summary>
		/// Inserts value to specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="headers"></param>
		public void InsertRange(int index,MessageHeader[] headers)
		{
			m_modified = true;

			base.InnerList.InsertRange(index,headers);
		}

		/// <summary>
		/// Inserts value to specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="headers"></param>
		public void InsertRange(int index,MessageHeaders headers)
		{
			m_modified = true;

			base.InnerList.InsertRange(index,headers);
		}

		/// <summary>
		/// Gets range from the arraylist.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		public ArrayList GetRange(int index,int count)
		{
			return base.InnerList.GetRange(index,count);
		}

		/// <summary>
		/// Sets range to the arraylist.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="headers"></param>
		public void SetRange(int index,MessageHeader[] headers)
		{
			if(headers == null){
				throw new ArgumentNullException("headers");
			}

			m_modified = true;

			base.InnerList.SetRange(index,headers);
		}

		/// <summary>
		/// Sets range to the arraylist.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="headers"></param>
		public void SetRange(int index,MessageHeaders headers)
		{
			if(headers == null){
				throw new ArgumentNullException("headers");
			}

			m_modified = true;

			// Shares header objects with the source collection, as AddRange does.
			base.InnerList.SetRange(index,headers);
		}

		/// <summary>
		/// Searches the spesified item and removes it if it exist.
		/// </summary>
		/// <param name="header"></param>
		public void Remove(MessageHeader header)
		{
			m_modified = true;

			base.InnerList.Remove(header);
		}
		
		/// <summary>
		/// Removes domain at the specified index position.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			m_modified = true;

			base.InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Removes range from the arraylist.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		public void RemoveRange(int index,int count)
		{
			m_modified = true;

			base.InnerList.RemoveRange(index,count);
		}
		
		/// <summary>
		/// Checks if specified value exists in arraylist.
		/// </summary>
		/// <param name="header"></param>
		/// <returns></returns>
		public bool Contains(MessageHeader header)
		{
			return base.InnerList.Contains(header);
		}

		/// <summary>
		/// Reverses value positions in whole arraylist.
		/// </summary>
		public void Reverse()
		{
			m_modified = true;

			base.InnerList.Reverse();
		}

		/// <summary>
		/// Reverses value positions in specified index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		public void Reverse(int index,int count)
		{
			m_modified = true;

			base.InnerList.Reverse(index,count);
		}

		/// <summary>
		/// Copies ArrayList values to new value array.
		/// </summary>
		/// <returns></returns>
		public MessageHeader[] ToArray()
		{
			return (MessageHeader[])(base.InnerList.ToArray(typeof(MessageHeader)));
		}

		/// <summary>
		/// Set's arraylist Capicity to arraylist count.
		/// </summary>
		public void TrimToSize()
		{
			base.InnerList.TrimToSize();
		}

		#endregion


		#region Properties Implementation

		/// <summary>
		/// Gets a value indicating whether the System.Collections.ArrayList is read-only.
		/// </summary>
		public bool IsFixedSize
		{
			get{
				return base.InnerList.IsFixedSize;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether access to the System.Collections.ArrayList is
		/// synchronized (thread-safe).
		/// </summary>
		public new bool IsReadOnly
		{
			get{
				return base.InnerList.IsReadOnly;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether access to the System.Collections.ArrayList is
		/// synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get{
				return base.InnerList.IsSynchronized;
			}
		}
		
		/// <summary>
		/// Gets a an object that can be used to synchonize the collection.
		/// </summary>
		public object SyncRoot
		{
			get{
				return base.InnerList.SyncRoot;
			}
		}

		/// <summary>
		/// Gets or sets values indicating if collection is modified.
		/// </summary>
		public bool Modified
		{
			get{
				if(m_modified){
					return true;
				}

				for(int i=0;i<base.InnerList.Count;i++)
				{
					// The collection counts as modified when its own flag is set or when any
					// header reports a change.
					if(base.InnerList[i] != null && this[i].Modified){
						return true;
					}
				}

				return false;
			}
			// Setting false after a save or load clears the flag on every header as well, so later
			// edits can be detected.
			set{
				m_modified = value;

				for(int i=0;i<base.InnerList.Count;i++)
				{
					if(base.InnerList[i] != null){
						this[i].Modified = value;
					}				
				}
			}
		}

		#endregion

		#region function LoadFromFile

        /// <summary>
        /// Loads message header from the specified file.
        /// </summary>
        /// <param name="fileName">File name from where to load headers.</param>
		public void LoadFromFile(string fileName)
		{			
			// create new file stream
			FileStream fs = new FileStream(fileName,FileMode.Open,FileAccess.Read);

			this.LoadFromStream(fs);

            // The file stream is not closed if loading throws.
            fs.Close();
		}

		#endregion

		#region function LoadFromStream

        /// <summary>
        /// Loads message header from the specified stream.
        /// </summary>
        /// <param name="input"></param>
		public void LoadFromStream(Stream input)
		{	
			this.LoadFromTextReader(new jallaTia.Net.Mail.IO.MessageReader(input));
		}

		/// <summary>
		/// Loads message header from the specified stream.
		/// </summary>
		/// <param name="reader"></param>
		internal void LoadFromTextReader(TextReader reader)
		{
			// Loading replaces the existing headers, and the Add calls below leave Modified set to
			// true.
			this.Clear();

			// Headers seems to be sepperated with "<CRLF>" characters.

			// local variables
			string line;
			StringCollection headers = new StringCollection();

			while(reader.Peek() > -1){
				line = reader.ReadLine();

				// Ignore POP3 +OK response error string.
                if (line.StartsWith("+OK"))
                {
					continue;
				}

				// If empty line (header headers - body separator)
				// or <CRLF> alone, we have end of headers.
                if (line.Length == 0 || line == ".")
                {
					break;
				}
                // If folding exist
                else if ((line[0] == '\t' || line[0] == ' '))
                {
                    // A continuation line with no preceding header falls through and is added as
                    // its own header.
                    if(headers.Count > 0)
                    {
						// Folded lines are rejoined with CRLF, so each stored raw header keeps its
						// original folding.
						headers[headers.Count-1] += "\r\n" + line;
						continue;
					}
				}
                
                headers.Add(line);
			}

			// parse & add all headers to collection
            for (int i = 0; i < headers.Count; i++)
            {
                this.Add(headers[i]);
            }
		}

		/// <summary>
		/// Removes folding from header lines.
		/// </summary>
		/// <param name="headers"></param>
		internal void UnFold(StringCollection headers)
		{
			// Starts at 1 because a first line cannot continue a previous one; the index is not
			// advanced after a removal, because the next line shifts into place.
			for(int i=1;i<headers.Count;){
				// unfold line
				if((headers[i] + "").Length > 0){
					char ch = headers[i][0];
					if(ch == '\t' || ch == ' '){
						if(headers[i].Length > 1 && i > 0){
							// if its Subject header remove char pos.0
							if(headers[i-1].ToLower(MailUtils.EnglishCulture).StartsWith("subject")){
								headers[i-1] += headers[i].Substring(1);
							}
							else{
								headers[i-1] += " " + headers[i].Substring(1);	
							}
						}

						headers.RemoveAt(i);

						continue;
					}
				}

				i++;
			}
		}

		#endregion

		#region function SaveToFile

        /// <summary>
        /// Saves headers to the specified file.
        /// </summary>
        /// <param name="fileName">File name where to save message headers.</param>
		public void SaveToFile(string fileName)
		{
			this.SaveToFile(fileName,true,false);
		}

        /// <summary>
        /// Saves headers into specified file.
        /// </summary>
        /// <param name="fileName">File name where to save message headers.</param>
        /// <param name="fold">If true lines will be folded on MaxHeaderLenght.</param>
        /// <param name="appendCRLF">If true appens extra line at the end of the collection.
        /// This means empty line at the end.</param>
		public void SaveToFile(string fileName,bool fold,bool appendCRLF)
		{
			// create new file stream
			FileStream fs = new FileStream(fileName,FileMode.Create,FileAccess.Write);

			this.SaveToStream(fs,fold,appendCRLF);

            fs.Close();
		}

		#endregion

		#region function SaveToStream

        /// <summary>
        /// Saves message headers to the specified stream.
        /// </summary>
        /// <param name="output">Stream where to save headers.</param>
		public void SaveToStream(Stream output)
		{
			this.SaveToStream(output,true,false);
		}

		/// <summary>
		/// Saves message headers to the specified stream.
		/// </summary>
		/// <param name="stream">Stream where to save headers.</param>
        /// <param name="fold">If true lines will be folded on MaxHeaderLenght.</param>
        /// <param name="appendCRLF">If true appens extra line at the end of the collection.
        /// This means empty line at the end.</param>
		public void SaveToStream(Stream stream, bool fold, bool appendCRLF)
		{	
			// The writer is not disposed, so the caller's stream stays open; AutoFlush pushes each
			// line through without an explicit flush.
			StreamWriter sw = new StreamWriter(stream) { NewLine = "\r\n" };
			sw.AutoFlush = true;
			// save message headers
			for(int hl=0;hl<this.Count;hl++)
			{
				// Empty headers are skipped, so they are not written out.
				if(this[hl] != null && !this[hl].IsEmpty){
					sw.WriteLine(this[hl].ToString());
				}
			}

			// NOTE: This is not header !!
			if(appendCRLF){
				// Add empty line to the end, this will indicate that no more headers to come.
				sw.WriteLine();
			}
		}

		#endregion

		#region function SerializeAsXml

		/// <summary>
		/// Serializes message header as XML.
		/// </summary>
		/// <param name="xmlWriter"></param>
		protected internal void SerializeAsXml(XmlTextWriter xmlWriter)
		{
			// save headers
			for(int hl=0;hl<this.Count;hl++)
			{
				// The header name is used directly as the XML element name, so names that are not
				// valid XML names make WriteStartElement throw.
				if(this[hl] != null && (this[hl].Name + "").Length > 0){
					xmlWriter.WriteStartElement(this[hl].Name);
                    // add attributes
                    for (int at = 0; at < this[hl].Attributes.Count; at++)
                    {
                        xmlWriter.WriteAttributeString(this[hl].Attributes.GetKey(at), this[hl].Attributes[at]);
                    }
                    // add value
					if((this[hl].Value + "").Length > 0){
						xmlWriter.WriteString(this[hl].Value);
					}
					xmlWriter.WriteEndElement();
				}
			}
		}

		#endregion

		#region function DeSerializeXml

		/// <summary>
		/// DeSerializes XML to message header.
		/// </summary>
		/// <param name="xMime">MIME element.</param>
		protected internal void DeSerializeXml(XmlElement xMime)
		{
			this.Clear();

			if(xMime.HasChildNodes)
			{
				XmlNode xNode = xMime.FirstChild;
				// Reading stops at the body element; header elements after it are not loaded.
				while(xNode != null && xNode.Name != "mime:BODY")
				{
					// Skip e-mail addresses element.
					if(xNode.Name == "E-Mail-Addresses"){
						xNode = xNode.NextSibling;
						continue;
					}

                    MessageHeader newH = new MessageHeader();
					newH.Name = xNode.Name;
					newH.Value = xNode.InnerText;
                    // add attributes
                    for (int at = 0; at < xNode.Attributes.Count; at++)
                    {
                        newH.Attributes.Add(xNode.Attributes[at].Name, xNode.Attributes[at].InnerText);
                    }
                    // refresh content
					newH.m_content = newH.BuildContent();

					this.Add(newH);
				
					xNode = xNode.NextSibling;
				}
			}						
		}

		#endregion


		#region XML Wrapper methods

		/// <summary>
		/// Gets MIME source as XML.
		/// </summary>
		/// <returns></returns>
		public string GetXML()
		{
			StringWriter strWriter = new StringWriter();

			XmlTextWriter xmlW = new XmlTextWriter(strWriter);
			xmlW.Formatting = Formatting.Indented;
			xmlW.WriteStartElement("MIME");
			this.SerializeAsXml(xmlW);
			xmlW.WriteEndElement();
			xmlW.Close();
			
			return strWriter.GetStringBuilder().ToString();
		}

		/// <summary>
		/// Saves MIME source as XML.
		/// </summary>
		/// <param name="stream"></param>
		public void SaveXml(Stream stream)
		{
			// Sace MIME source as XML
			XmlTextWriter xmlW = new XmlTextWriter(stream,System.Text.Encoding.UTF8);
			xmlW.Formatting = Formatting.Indented;
			xmlW.WriteStartElement("MIME");
			this.SerializeAsXml(xmlW);
			xmlW.WriteEndElement();
			xmlW.Close();
		}

		/// <summary>
		/// Saves MIME source as XML to specified file.
		/// </summary>
		/// <param name="fileName"></param>
		public void SaveXml(string fileName)
		{
			// Open file for writing
			FileStream fs = new FileStream(fileName,FileMode.Create,FileAccess.Write);

			this.SaveXml(fs);
	
			// Dispose
			fs.Close();
		}

        /// <summary>
        /// Loads message header from XML file.
        /// </summary>
        /// <param name="stream"></param>
		public void LoadXml(Stream stream)
		{
			XmlDocument xDoc = new XmlDocument();
			// A null resolver keeps the loader from fetching external entities or DTDs while
			// parsing.
			xDoc.XmlResolver = null;
			xDoc.Load(stream);

			// Get MIME element
			XmlElement xMime = xDoc["MIME"];
			if(xMime != null){
				this.DeSerializeXml(xMime);				
			}
			else{
				throw new Exception("Unrecognized XML Message format!");
			}
		}

		/// <summary>
		/// Loads message header from XML file.
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadXml(string fileName)
		{
			// Open file for reading
			FileStream fs = new FileStream(fileName,FileMode.Open,FileAccess.Read);

			this.LoadXml(fs);
	
			// Dispose
			fs.Close();
		}

		/// <summary>
		/// Deserializes message header from XML.
		/// </summary>
		/// <param name="xMime"></param>
		public void LoadXml(XmlElement xMime)
		{
			this.DeSerializeXml(xMime);
		}

		/// <summary>
		/// Sets internal XML source to new XML source.
		/// </summary>
		/// <param name="xml"></param>
		public void SetXML(string xml)
		{                                 			
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.LoadXml(xml);

			// Get MIME element
			XmlElement xMime = xDoc["MIME"];
			if(xMime != null){
				DeSerializeXml(xMime);				
			}
			else{
				throw new Exception("Unrecognized XML Message format!");
			}
		}
		#endregion


	}
}
