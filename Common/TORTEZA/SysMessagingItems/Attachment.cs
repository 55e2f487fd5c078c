/*
 * Holds one message attachment as a set of fields exposed through get/set properties, with no
 * checks or derived values between them. Clone copies every field from another attachment into
 * this one by plain assignment. As a result, the byte arrays, the embedded message object and the
 * AttachmentID are shared between the two objects rather than duplicated. CloneAttachments builds
 * a new list by creating a blank Attachment for each entry and calling Clone on it. Dispose sets
 * the reference-type fields to null through the properties, while numbers, flags and timestamps
 * keep their values.
 */
#region Using Directives
using System;
using System.Collections;
#endregion
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Class for Attachment. Used to Hold Attachments data
	/// </summary>
	[Serializable]
	public class Attachment : IDisposable
	{
		#region Fields

		/// <summary>
		/// No initializer, so this and the other string fields start as null until set, and Dispose
		/// sets them back to null.
		/// </summary>
		private string		m_strAttachmentPath;
		private AttachmentID	m_attachmentID			= null;
		/// <summary>
		/// Typed as object so any value can be stored; because the class is marked Serializable,
		/// runtime serialization of an attachment fails if the object held here is not
		/// serializable.
		/// </summary>
		private	object			m_EmbeddedMessage		= null;
		private int				m_iEmbeddedMessageType	= 0;
		/// <summary>
		/// Set independently of AsArray; nothing in this class keeps it equal to the length of
		/// m_Data.
		/// </summary>
		private	int				m_FileSize				= 0;
		private	int				m_Position				= 0;
		private	int				m_Type					= 0;
		private	int				m_attachmentNo			= 0;
		private int				m_MIMESeq				= 0;
		private int				m_AttachmentLinkID		= 0;
		private	bool			m_Hidden				= false;
		//Contact Management Enhancement-Atttachments Phase2-R8
		private bool			m_AttachmentContactPhoto		= false;
		private	bool			m_bEmbedded				= false;
		/// <summary>
		/// Backs AsArray; Clone makes the copy point at this same array instance.
		/// </summary>
		private	byte[]			m_Data					= null;
		private	string			m_DisplayName;
		private string			m_FileName;
		private string			m_FileNameLong;
		private string			m_MIMEEncoding;
		private string			m_PathName;
		private string			m_PathNameLong;
		private string			m_ContentID;
		private string			m_ContentBase;
		private string			m_ContentLocation;
		private string			m_Extension;
		private byte[]			m_AdditionalInfo		= null;
		/// <summary>
		/// The four DateTime fields have no initializer and so start at DateTime.MinValue; Dispose
		/// does not touch them.
		/// </summary>
		private DateTime		m_CreationTime;
		private DateTime		m_LastModificationTime;
		private DateTime		m_ExceptionEndTime;
		private DateTime		m_ExceptionStartTime;
		private	long			m_Flags					= 0;
		private	bool			m_bEmbeded				= false;

		

		#endregion

		#region Public Properties

		/// <summary>
		/// Filter Path
		/// </summary>
		public string Attachment_Path
		{
			get
			{
				return m_strAttachmentPath;
			}	//end: get
			set
			{
				m_strAttachmentPath = value;
			}	//end: set
		}	//end: property Attachment_Path

		public AttachmentID Attachment_ID
		{
			get
			{
				return m_attachmentID;
			}	//end: get
			set
			{
				m_attachmentID = value;
			}	//end: set
		}	//end: property Attachment_ID

		
		#region Filter Attributes

		/// <summary>
		/// Object containing a MAPIMessage
		/// </summary>
		public object EmbeddedMessage
		{
			get
			{
				return m_EmbeddedMessage;
			}	//end: get
			set
			{
				m_EmbeddedMessage = value;
			}	//end: set
		}	//end: property EmbeddedMessage

		public int EmbeddedMessageType
		{
			get
			{
				return m_iEmbeddedMessageType;
			}	//end: get
			set
			{
				m_iEmbeddedMessageType = value;
			}	//end: set
		}	//end: property EmbeddedMessageType

		public int AttachmentNo
		{
			get
			{
				return m_attachmentNo;
			}	//end: get
			set
			{
				m_attachmentNo = value;
			}	//end: set
		}	//end: property AttachmentNo

		public int MIMESeq
		{
			get
			{
				return m_MIMESeq;
			}	//end: get
			set
			{
				m_MIMESeq = value;
			}	//end: set
		}	//end: property MIMESeq
		
		public string MIMEEncoding
		{
			get
			{
				return m_MIMEEncoding;
			}	//end: get
			set
			{
				m_MIMEEncoding = value;
			}	//end: set
		}	//end: property MIMEEncoding

		/// <summary>
		/// Content of Attachment in byte format
		/// </summary>
		public byte[] AsArray	// stores embedded data
		{
			// Returns the stored array itself, so writing into its elements changes this
			// attachment and every clone that shares the array.
			get
			{
				return m_Data;
			}	//end: get
			set
			{
				m_Data = value;
			}	//end: set
		}	//end: property AsArray

		/// <summary>
		/// Attachment Creation Time
		/// </summary>
		public DateTime CreationTime
		{
			get
			{
				return m_CreationTime;
			}	//end: get
			set
			{
				m_CreationTime = value;
			}	//end: set
		}	//end: property CreationTime

		/// <summary>
		/// Attachement Display Name
		/// </summary>
		public string DisplayName
		{
			get
			{
				return m_DisplayName;
			}	//end: get
			set
			{
				m_DisplayName = value;
			}	//end: set
		}	//end: property DisplayName

		/// <summary>
		/// Attachment File Name
		/// </summary>
		public string FileName
		{
			get
			{
				return m_FileName;
			}	//end: get
			set
			{
				m_FileName = value;
			}	//end: set
		}	//end: property FileName

		public string ContentID
		{
			get
			{
				return m_ContentID;
			}	//end: get
			set
			{
				m_ContentID = value;
			}	//end: set
		}	//end: property ContentID

		/// <summary>
		/// Attachment File Size
		/// </summary>
		public int FileSize
		{
			get
			{
				return m_FileSize;
			}	//end: get
			set
			{
				m_FileSize = value;
			}	//end: set
		}	//end: property FileSize

		public int AttachmentLinkID
		{
			get
			{
				return m_AttachmentLinkID;
			}	//end: get
			set
			{
				m_AttachmentLinkID = value;
			}	//end: set
		}	//end: property AttachmentLinkID

		public bool Hidden
		{
			get { return m_Hidden; }
			set { m_Hidden = value; }
		}

		//Contact Management Enhancement-Atttachments Phase2-R8
		public bool AttachmentContactPhoto
		{
			get
			{
				return m_AttachmentContactPhoto;
			}
			set
			{
				m_AttachmentContactPhoto = value;
			}
		}

		public bool IsEmbeded
		{
			get
			{
				return m_bEmbeded;
			}	//end: get
			set
			{
				m_bEmbeded = value;
			}	//end: set
		}	//end: property IsEmbeded
		
		public DateTime LastModificationTime
		{
			get { return m_LastModificationTime; }
			set { m_LastModificationTime = value;}
		}

		public string PathName
		{
			get { return m_PathName; }
			set { m_PathName = value; }
		}

		public int Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		public int Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public string FileNameLong
		{
			get { return m_FileNameLong; }
			set { m_FileNameLong = value; }
		}

		public string PathNameLong
		{
			get { return m_PathNameLong; }
			set { m_PathNameLong = value; }
		}

		public string ContentBase
		{
			get { return m_ContentBase; }
			set { m_ContentBase = value; }
		}

		public string ContentLocation
		{
			get { return m_ContentLocation; }
			set { m_ContentLocation = value; }
		}

		public string Extension
		{
			get { return m_Extension; }
			set { m_Extension = value; }
		}

		public byte[] AdditionalInfo
		{
			get { return m_AdditionalInfo; }
			set { m_AdditionalInfo = value; }
		}

		public DateTime ExceptionEndTime
		{
			get { return m_ExceptionEndTime; }
			set { m_ExceptionEndTime = value;}
		}

		public DateTime ExceptionStartTime
		{
			get { return m_ExceptionStartTime; }
			set { m_ExceptionStartTime = value;}
		}

		public long Flags
		{
			get { return m_Flags; }
			set { m_Flags = value; }
		}
		#endregion //Filter Attributes

		#endregion //Public Properties

		#region IDisposable Members

		/// <summary>
		/// Can be called more than once and leaves the object usable, since each reference property
		/// is simply set to null and a later setter stores a new value. Because Clone shares
		/// references, disposing one attachment clears only its own references; the arrays and
		/// objects stay reachable from any copy.
		/// </summary>
		public virtual void Dispose()
		{
			if (this == null) return;

			AdditionalInfo			= null;
			AsArray				= null;
			Attachment_ID			= null;
			Attachment_Path		= null;
			ContentBase			= null;
			ContentID				= null;
			ContentLocation		= null;
			DisplayName			= null;
			EmbeddedMessage		= null;
			Extension			= null;
			FileName			= null;
			FileNameLong		= null;
			MIMEEncoding		= null;
			PathName			= null;
			PathNameLong		= null;
		}

		#endregion

		/// <summary>
		/// Returns null for a null list and an empty ArrayList for an empty one. Each returned
		/// entry is a new Attachment object, but it still shares arrays and referenced objects with
		/// its original.
		/// </summary>
		public ArrayList CloneAttachments(ArrayList p_arrAttachments)
		{
            ArrayList oReturnValue = null;
			Attachment oCopy;

			if (p_arrAttachments == null) return oReturnValue;

			try
			{
				oReturnValue = new ArrayList();
				// The foreach casts each element to Attachment, so an element of another type
				// throws InvalidCastException, which the empty catch absorbs. The method then
				// returns only the copies made before that element; for example, three of five
				// when the fourth element is a string.
				foreach (Attachment oAttachmentIndex in p_arrAttachments)
				{
					oCopy = new Attachment();
					// A null entry reaches Clone as null, where the first field read throws inside
					// Clone's own try, so a blank Attachment with default values is still added.
					oCopy.Clone(oAttachmentIndex);
					oReturnValue.Add(oCopy);
				}	//end: loop
			}
			catch (Exception)
			{
			}
			finally
			{
				p_arrAttachments = null;
			}

			return oReturnValue;
		}	//end: method CloneAttachments

		/// <summary>
		/// Copies every field of p_oAttachment by direct assignment, including private fields that
		/// no property exposes.
		/// </summary>
		public bool Clone(Attachment p_oAttachment)
		{
			bool result = false;

			try
			{
				// If an assignment throws, as on a null p_oAttachment at this first line, the
				// catch ends the copy there: fields already assigned keep the new values and the
				// rest keep their previous ones.
				m_strAttachmentPath			= p_oAttachment.m_strAttachmentPath;
				m_attachmentID				= p_oAttachment.m_attachmentID;
				m_EmbeddedMessage			= p_oAttachment.m_EmbeddedMessage;
				m_iEmbeddedMessageType		= p_oAttachment.m_iEmbeddedMessageType;
				m_FileSize					= p_oAttachment.m_FileSize;
				m_Position					= p_oAttachment.m_Position;
				m_Type						= p_oAttachment.m_Type;
				m_attachmentNo				= p_oAttachment.m_attachmentNo;
				m_MIMESeq					= p_oAttachment.m_MIMESeq;
				m_AttachmentLinkID			= p_oAttachment.m_AttachmentLinkID;
				m_Hidden					= p_oAttachment.m_Hidden;
				//Contact Management Enhancement-R8 Atttachments Phase2
				m_AttachmentContactPhoto				= p_oAttachment.m_AttachmentContactPhoto;
				m_bEmbedded					= p_oAttachment.m_bEmbedded;
				m_Data						= p_oAttachment.m_Data;
				m_DisplayName				= p_oAttachment.m_DisplayName;
				m_FileName					= p_oAttachment.m_FileName;
				m_FileNameLong				= p_oAttachment.m_FileNameLong;
				m_MIMEEncoding				= p_oAttachment.m_MIMEEncoding;
				m_PathName					= p_oAttachment.m_PathName;
				m_PathNameLong				= p_oAttachment.m_PathNameLong;
				m_ContentID					= p_oAttachment.m_ContentID;
				m_ContentBase				= p_oAttachment.m_ContentBase;
				m_ContentLocation			= p_oAttachment.m_ContentLocation;
				m_Extension					= p_oAttachment.m_Extension;
				m_AdditionalInfo			= p_oAttachment.m_AdditionalInfo;
				// DateTime and the numeric fields are value types, so these assignments copy the
				// values outright, and later changes on either object do not affect the other.
				m_CreationTime				= p_oAttachment.m_CreationTime;
				m_LastModificationTime		= p_oAttachment.m_LastModificationTime;
				m_ExceptionEndTime			= p_oAttachment.m_ExceptionEndTime;
				m_ExceptionStartTime		= p_oAttachment.m_ExceptionStartTime;
				m_Flags						= p_oAttachment.m_Flags;
				m_bEmbeded					= p_oAttachment.m_bEmbeded;
				result						= true;
			}
			catch (Exception)
			{
			}

			// result is true only when the copy completed, and keeps its initial false when it
			// stopped early.
			return result;
		}	//end: method Clone
	}	//end: class Attachment
}	//end: namespace TORTEZA.SysMessagingItems
