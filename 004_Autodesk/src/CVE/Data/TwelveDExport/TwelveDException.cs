using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Runtime.Serialization;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Represents errors that occur during execution of a particular 12d data import/export
    /// </summary>
    /// <remarks>This is a 12d-specific extension of the .NET SystemException class</remarks>
    [Serializable]
    public class TwelveDException : Exception
    {
        #region Private Members

        private TwelveDErrorReason _errorReason;
        #endregion

        #region Properties

        /// <summary>
        /// Get the calling assembly
        /// </summary>
        public string CallingAssembly{ get; private set; }
        /// <summary>
        /// Gets or sets the error reason
        /// </summary>
        public TwelveDErrorReason ErrorReason{ get { return _errorReason; } set { _errorReason = value; } }
        /// <summary>
        /// Get the option where the error originated, if any
        /// </summary>
        public ITwelveDOption TwelveDOption{ get; set; }
        /// <summary>
        /// Get the line number at which the error occurred, if any
        /// </summary>
        public long LineNumber{ get; set; }
        /// <summary>
        /// get the model which contains the error in the read/write, if any
        /// </summary>
        public TwelveDModel Model { get; set; }
        /// <summary>
        /// Gets the element which contains the error in the read/write, if any
        /// </summary>
        public TwelveDElement Element { get; set; }
        #endregion

        #region .ctor

        #region Generic constructors

        /// <summary>
        /// Default construction
        /// </summary>
        public TwelveDException()
        {
            this.Initialize();
        }

        /// <summary>
        /// Standard message based construction
        /// </summary>
        /// <param name="message">Message describing error</param>
        public TwelveDException( string message ) : base( message )
        {
            this.Initialize();
        }

        /// <summary>
        /// Advanced construction providing an inner exception
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        public TwelveDException( string message, Exception innerException )
            :base( message, innerException )
        {
            this.Initialize();
        }

        /// <summary>
        /// Advanced construction for exceptions which are being deserialized
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context )
            :base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            this.Initialize();
            foreach ( SerializationEntry entry in info )
            {
                if ( entry.Name == "callingAssembly" )
                    CallingAssembly = entry.Value as string;
                else if ( entry.Name == "errorReason" )
                    _errorReason = (TwelveDErrorReason)entry.Value;
                else if ( entry.Name == "lineNumber" )
                    this.LineNumber = (long)entry.Value;
            }
        }
        #endregion

        #region Reason construction

        /// <summary>
        /// Reason construction
        /// </summary>
        /// <param name="errorReason">Good reason to known which error is which</param>
        public TwelveDException( TwelveDErrorReason errorReason )
        {
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Standard message based construction
        /// </summary>
        /// <param name="message">Message describing error</param>
        /// <param name="errorReason">Good Reason to known which error is which</param>
        public TwelveDException( string message, TwelveDErrorReason errorReason )
            : base( message )
        {
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Advanced construction providing an inner exception
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        /// <param name="errorReason">Good Reason to known which error is which</param>
        public TwelveDException( string message, Exception innerException, TwelveDErrorReason errorReason )
            : base( message, innerException )
        {
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Advanced construction for exceptions which are being deserialized
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        /// <param name="errorReason">Good Reason to known which error is which</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context, TwelveDErrorReason errorReason )
            : base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            _errorReason = errorReason;
            this.Initialize();
        }
        #endregion

        #region Line number construction

        /// <summary>
        /// Construct with a line number, primarily useful for option parsing
        /// </summary>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="lineNumber">Line number which triggered the exception</param>
        public TwelveDException( TwelveDErrorReason errorReason, long lineNumber )
        {
            this.LineNumber = lineNumber;
            _errorReason = errorReason;
            this.Initialize();
        }
        
        /// <summary>
        /// Construct with a line number, primarily useful for option parsing
        /// </summary>
        /// <param name="message">Message describing error</param>
        /// <param name="errorReason">Reason for the exceptoin</param>
        /// <param name="lineNumber">Line number which triggered the exception</param>
        public TwelveDException( string message, TwelveDErrorReason errorReason, long lineNumber )
            : base( message )
        {
            this.LineNumber = lineNumber;
            _errorReason = errorReason;
            this.Initialize();
        }
        
        /// <summary>
        /// Construct with a line number, primarily useful for option parsing
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="lineNumber">Line number which triggered the exception</param>
        public TwelveDException( string message, Exception innerException, TwelveDErrorReason errorReason, long lineNumber )
            : base( message, innerException )
        {
            this.LineNumber = lineNumber;
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a line number, primarily useful for option parsing
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="lineNumber">Line number which triggered the exception</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context, TwelveDErrorReason errorReason, long lineNumber )
            : base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            this.LineNumber = lineNumber;
            _errorReason = errorReason;
            this.Initialize();
        }

        #endregion

        #region Option Construction

        /// <summary>
        /// Begins construction of an exception with a 12d option
        /// </summary>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="twelveDOption">12d option which the exception originated from</param>
        public TwelveDException( TwelveDErrorReason errorReason, ITwelveDOption twelveDOption )
        {
            _errorReason = errorReason;
            this.TwelveDOption = twelveDOption;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d option
        /// </summary>
        /// <param name="message">Message describing error</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="twelveDOption">12d option which the exception originated from</param>
        public TwelveDException( string message, TwelveDErrorReason errorReason, ITwelveDOption twelveDOption )
            : base( message )
        {
            _errorReason = errorReason;
            this.TwelveDOption = twelveDOption;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d option
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="twelveDOption">12d option which the exception originated from</param>
        public TwelveDException( string message, Exception innerException, TwelveDErrorReason errorReason, ITwelveDOption twelveDOption )
            : base( message, innerException )
        {
            _errorReason = errorReason;
            this.TwelveDOption = twelveDOption;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d option
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="twelveDOption">12d option which the exception originated from</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context, TwelveDErrorReason errorReason, ITwelveDOption twelveDOption )
            : base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            _errorReason = errorReason;
            this.TwelveDOption = twelveDOption;
            this.Initialize();
        }
        #endregion

        #region Model Construction

        /// <summary>
        /// Begins construction of an exception with a 12d model
        /// </summary>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="model">12dmodel in which the exception occurred</param>
        public TwelveDException(  TwelveDErrorReason errorReason, TwelveDModel model )
        {
            this.Model = model;
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d model
        /// </summary>
        /// <param name="message">message describing the error</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="model">12dmodel in which the exception occurred</param>
        public TwelveDException( string message, TwelveDErrorReason errorReason, TwelveDModel model )
            : base( message, (Exception)null )
        {
            this.Model = model;
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d model
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="model">12dmodel in which the exception occurred</param>
        public TwelveDException( string message, Exception innerException, TwelveDErrorReason errorReason, TwelveDModel model )
            : base( message, innerException )
        {
            this.Model = model;
            _errorReason = errorReason;
            this.Initialize();
        }
        
        /// <summary>
        /// Construct with a 12d model
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="model">12dmodel in which the exception occurred</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context, TwelveDErrorReason errorReason, TwelveDModel model )
            : base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            this.Model = model;
            _errorReason = errorReason;
            this.Initialize();
        }
        #endregion

        #region Element Construction

        /// <summary>
        /// Begins construction of an exception with a 12d element
        /// </summary>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="element">12delement being read or written when the error occurred</param>
        public TwelveDException( TwelveDErrorReason errorReason, TwelveDElement element )
        {
            this.Element = element;
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d element
        /// </summary>
        /// <param name="message">message describing the error</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="element">12delement being read or written when the error occurred</param>
        public TwelveDException( string message, TwelveDErrorReason errorReason, TwelveDElement element )
            : base( message, (Exception)null )
        {
            this.Element = element;
            _errorReason = errorReason;
            this.Initialize();
        }

        /// <summary>
        /// Construct with a 12d element
        /// </summary>
        /// <param name="message">Message describing serialexception</param>
        /// <param name="innerException">Exception which caused this exception to be thrown</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="element">12delement being read or written when the error occurred</param>
        public TwelveDException( string message, Exception innerException, TwelveDErrorReason errorReason, TwelveDElement element )
            : base( message, innerException )
        {
            this.Element = element;
            _errorReason = errorReason;
            this.Initialize();
        }
        
        /// <summary>
        /// Construct with a 12d element
        /// </summary>
        /// <param name="info">The value to be applied to the property</param>
        /// <param name="context">The serialization context</param>
        /// <param name="errorReason">Reason for the exception</param>
        /// <param name="element">12delement being read or written when the error occurred</param>
        protected TwelveDException( SerializationInfo info, StreamingContext context, TwelveDErrorReason errorReason, TwelveDElement element )
            : base( info, context )
        {
            if ( info == null )
            {
                throw new ArgumentNullException( Localizer.GetString( "ExceptionErrorArgumentInfoNull" ), Localizer.GetString( "ExceptionErrorSerializationInfoNull" ) );
            }
            this.Element = element;
            _errorReason = errorReason;
            this.Initialize();
        }
        #endregion
        #endregion

        #region private Methods

        /// <summary>
        /// Records the full name of the calling assembly, or a localized
        /// message when that information cannot be obtained.
        /// </summary>
        private void Initialize()
        {
            try
            {
                #region Get Calling Assembly

                //
                // Obtain the calling assembly information.
                //
                CallingAssembly = Assembly.GetCallingAssembly().FullName;
                #endregion
            }
            catch( System.Security.SecurityException )
            {
                #region Catch SecurityException

                CallingAssembly = Localizer.GetString( "ExceptionErrorPermissionDenied" );
                #endregion
            }
            catch
            {
                #region Catch Exception

                CallingAssembly = Localizer.GetString( "ExceptionErrorInformationAccess" );
                #endregion
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Provides a proper string representation of the current state.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents the current state.
        /// </returns>
        public override string ToString()
        {
            #region ToString
            //
            // Create the StringBuilder instance to store the data.
            //
            StringBuilder builder = new StringBuilder( 128 );

            //
            // Append the BaseException state to the current string.
            //
            builder.Append( base.ToString() );

            //
            // Ensure the information privded is complete.
            //
            if ( builder.Length > 0 )
            {
                #region State-specific information

                //
                // Terminate the current line and add a blank line.
                //
                builder.Append( Environment.NewLine + Environment.NewLine );

                //
                // Append the error reason.
                //
                builder.Append( "Exception Reason : " + _errorReason.ToString() + Environment.NewLine );

                //
                // Append the calling assembly information.
                //
                builder.Append( "Assembly Name : " + CallingAssembly + Environment.NewLine );
                #endregion
            }

            //
            // Return the formatted text (if present).
            //
            return builder.ToString();
            #endregion
        }

        /// <summary>
        /// When called by a derived class, this method is used to serialize
        /// the current instance of the class into a serializable object.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo" /> object that
        /// contains the state of the object instance to be serialized.</param>
        /// <param name="context">A <see cref="StreamingContext" /> object that describes
        /// the overall source and destination of the serialized stream.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info" /> is null.</exception>
        [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
        public override void GetObjectData(
            SerializationInfo   info,
            StreamingContext    context )
        {
            #region GetObjectData
            //
            // Validate the information provided as part of the request.
            //
            if ( null != info )
            {
                #region Data Serialization

                //
                // Serialize the calling assembly information.
                //
                info.AddValue( "callingAssembly", CallingAssembly );
                info.AddValue( "errorReason", _errorReason );
                info.AddValue( "lineNumber", LineNumber );
                #endregion
            }

            // 
            // Call the base class to complete the serialization process.
            //
            base.GetObjectData( info, context );
            #endregion
        }
        #endregion //Overridden Methods
    }
}
