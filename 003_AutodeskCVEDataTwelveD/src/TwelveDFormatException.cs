using System;
using System.Text;
using System.Security.Permissions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Exception thrown by <see cref="StringModelReader" />.
    /// </summary>
    [Serializable()]
    public class TwelveDFormatException : System.Exception
    {
        /// <summary>
        /// The calling assembly.
        /// </summary>
        public string CallingAssembly
        {
            get;
            private set;
        }
        /// <summary>
        /// Specifies the cause of the error.
        /// </summary>
        public TwelveDFormatExceptionReason Reason { get; set; }
        /// <summary>
        /// The model throwing the exception.
        /// </summary>
        public StringModel Model { get; set; }
        /// <summary>
        /// The element containing the problem.
        /// </summary>
        public StringElement Element { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class.
        /// </summary>
        public TwelveDFormatException() : base()
        {
            Reason = TwelveDFormatExceptionReason.Unknown;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message describing the reason for the exception.</param>
        public TwelveDFormatException(string message) : base(message)
        {
            Reason = TwelveDFormatExceptionReason.Unknown;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message and a reference to
        /// the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not <b>null</b>,
        /// the current exception is raised in a <b>catch</b> block that handles the inner exception.</param>
        public TwelveDFormatException(string message, System.Exception innerException)
          : base(message, innerException)
        {
            Reason = TwelveDFormatExceptionReason.Unknown;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown if the <b>info</b> parameter is a <b>null</b> reference.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// This exception is thrown if the class name is a <b>null</b> reference or <b>Exception.HResult</b> is 0.
        /// </exception>
        protected TwelveDFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
            this.Reason = TwelveDFormatExceptionReason.Unknown;
            if (info == null)
            {
                throw new System.ArgumentNullException(Localizer.GetString("ExceptionErrorArgumentInfoNull"), Localizer.GetString("ExceptionErrorSerializationInfoNull"));
            }
            else
            {
                Initialize();
                foreach (SerializationEntry entry in info)
                {
                    if (entry.Name == "callingAssembly")
                    {
                        CallingAssembly = entry.Value as string;
                    }
                    else if (entry.Name == "reason")
                    {
                        Reason = (TwelveDFormatExceptionReason)entry.Value;
                    }
                }
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class.
        /// </summary>
        public TwelveDFormatException(TwelveDFormatExceptionReason reason) : base()
        {
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message describing the reason for the exception.</param>
        public TwelveDFormatException(string message, TwelveDFormatExceptionReason reason) : base(message)
        {
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message and a reference to
        /// the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not <b>null</b>,
        /// the current exception is raised in a <b>catch</b> block that handles the inner exception.</param>
        public TwelveDFormatException(string message, System.Exception innerException, TwelveDFormatExceptionReason reason)
          : base(message, innerException)
        {
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown if the <b>info</b> parameter is a <b>null</b> reference.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// This exception is thrown if the class name is a <b>null</b> reference or <b>Exception.HResult</b> is 0.
        /// </exception>
        protected TwelveDFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, TwelveDFormatExceptionReason reason)
          : base(info, context)
        {
            this.Reason = TwelveDFormatExceptionReason.Unknown;
            if (info == null)
            {
                throw new System.ArgumentNullException(Localizer.GetString("ExceptionErrorArgumentInfoNull"), Localizer.GetString("ExceptionErrorSerializationInfoNull"));
            }
            else
            {
                this.Reason = reason;
                Initialize();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class.
        /// </summary>
        public TwelveDFormatException(TwelveDFormatExceptionReason reason, StringModel model) : base()
        {
            Model = model;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message describing the reason for the exception.</param>
        public TwelveDFormatException(string message, TwelveDFormatExceptionReason reason, StringModel model) : base(message)
        {
            Model = model;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message and a reference to
        /// the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not <b>null</b>,
        /// the current exception is raised in a <b>catch</b> block that handles the inner exception.</param>
        public TwelveDFormatException(string message, System.Exception innerException, TwelveDFormatExceptionReason reason, StringModel model)
          : base(message, innerException)
        {
            Model = model;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown if the <b>info</b> parameter is a <b>null</b> reference.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// This exception is thrown if the class name is a <b>null</b> reference or <b>Exception.HResult</b> is 0.
        /// </exception>
        protected TwelveDFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, TwelveDFormatExceptionReason reason, StringModel model)
          : base(info, context)
        {
            Reason = TwelveDFormatExceptionReason.Unknown;
            if (info == null)
            {
                throw new System.ArgumentNullException(Localizer.GetString("ExceptionErrorArgumentInfoNull"), Localizer.GetString("ExceptionErrorSerializationInfoNull"));
            }
            else
            {
                Model = model;
                Reason = reason;
                Initialize();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class.
        /// </summary>
        public TwelveDFormatException(TwelveDFormatExceptionReason reason, StringElement element) : base()
        {
            Element = element;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message describing the reason for the exception.</param>
        public TwelveDFormatException(string message, TwelveDFormatExceptionReason reason, StringElement element) : base(message)
        {
            Element = element;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with a specified error message and a reference to
        /// the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not <b>null</b>,
        /// the current exception is raised in a <b>catch</b> block that handles the inner exception.</param>
        public TwelveDFormatException(string message, System.Exception innerException, TwelveDFormatExceptionReason reason, StringElement element)
          : base(message, innerException)
        {
            Element = element;
            Reason = reason;
            Initialize();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TwelveDFormatException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown if the <b>info</b> parameter is a <b>null</b> reference.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// This exception is thrown if the class name is a <b>null</b> reference or <b>Exception.HResult</b> is 0.
        /// </exception>
        protected TwelveDFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, TwelveDFormatExceptionReason reason, StringElement element)
          : base(info, context)
        {
            Reason = TwelveDFormatExceptionReason.Unknown;
            if (info == null)
            {
                throw new System.ArgumentNullException(Localizer.GetString("ExceptionErrorArgumentInfoNull"), Localizer.GetString("ExceptionErrorSerializationInfoNull"));
            }
            else
            {
                Element = element;
                Reason = reason;
                Initialize();
            }
        }

        /// <summary>
        /// Common constructor methods.
        ///</summary>
        private void Initialize()
        {
            try
            {
                CallingAssembly = System.Reflection.Assembly.GetCallingAssembly().FullName;
            }
            catch (System.Security.SecurityException)
            {
                CallingAssembly = Localizer.GetString("ExceptionErrorPermissionDenied");
            }
            catch
            {
                CallingAssembly = Localizer.GetString("ExceptionErrorInformationAccess");
            }
        }
        /// <summary>
        /// Converts the value of the current <see cref="Exception" /> object into a string.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder(128);
            sb.Append(base.ToString());
            if (sb.Length > 0)
            {
                sb.Append(System.Environment.NewLine + System.Environment.NewLine);
                sb.Append("Exception Reason : " + Reason.ToString() + System.Environment.NewLine);
                sb.Append("Assembly Name : " + CallingAssembly + System.Environment.NewLine);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sets the <see cref="SerializationInfo" /> with application-specific information about the exception, and also sets
        /// application-defined additions to the standard information provided by the <see cref="ISerializable" /> interface.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// This exception will be thrown if the <b>info</b> parameter is <b>null</b> reference.
        /// </exception>
        /// <exception cref="System.Security.Permissions.SecurityPermission">
        /// This exception will be thrown if the caller does not have the required permission.
        /// </exception>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.AddValue("callingAssembly", this.CallingAssembly);
                info.AddValue("reason", this.Reason);
            }
            base.GetObjectData(info, context);
        }
    }
}
