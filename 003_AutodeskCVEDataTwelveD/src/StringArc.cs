/*
 * Parses one arc element from the current data block of a survey file and holds its centre, start
 * point, end point, radius and optional interval. Read drives the parser's tokenizer over the
 * block between DataStartToken and DataEndToken. It passes the shared keywords to the base class,
 * gathers the arc keywords into local values, and sets Start, End and Center only when every
 * required value was found. Boundary2D and AsString use those values, so they reflect the file
 * only after Read has returned true. Unknown words and tokens are recorded on the parser and do
 * not stop the read.
 */
using System;
using System.Linq;
using System.Text;

using Autodesk.CVE.Data.TwelveD;

using Ignytion.Math;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD
{
	public class StringArc : StringElement
	{
		/// <summary>
		/// Set only by a successful Read; its Z comes from ZCENTRE or else from the parser's
		/// DefaultZValue.
		/// </summary>
		public Vec3D Center { get; set; }
        public Vec3D Start { get; set; }
        public Vec3D End { get; set; }

		/// <summary>
		/// True once a RADIUS keyword was followed by a number; Read requires this, so a true
		/// return means it is set.
		/// </summary>
		public bool ReadRadius { get; set; }
		public double Radius { get; set; }

		/// <summary>
		/// Interval is optional: when INTERVAL is absent or has no number, ReadInterval stays false
		/// and Interval keeps its previous value.
		/// </summary>
		public bool ReadInterval { get; set; }
		public double Interval { get; set; }

		public override StringElementType ElementType
		{
			get { return StringElementType.Arc; }
		}
		public override bool IsSupported => true;

		/// <summary>
		/// Apply is called with the centre, Start, End and the corners of the circle's square of
		/// side twice Radius, so the area covers the whole arc.
		/// </summary>
		public override Boundary Boundary2D
		{
			get
			{
				Boundary boundary = new Boundary();
				boundary.Apply(Center);
				boundary.Apply(Start);
				boundary.Apply(End);
				double r = Math.Abs(Radius);
				boundary.Apply(new Vec3D(Center.X - r, Center.Y - r, Center.Z));
				boundary.Apply(new Vec3D(Center.X + r, Center.Y + r, Center.Z));
				return boundary;
			}
		}

        public StringArc() : base()
        {
            Initialize();
        }
        public StringArc(            
            string name, 
            FormatToken start,
            FormatToken end,
            double nullValue,
            BreaklineType breaklineType,
            string colorName,
            string styleName):base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }
        private void Initialize()
        { }
		/// <summary>
		/// The Disposed check makes repeated calls do nothing, so the base disposal runs at most
		/// once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				base.Dispose(disposing);
				Disposed = true;
			}
		}
		public override void Cleanup()
		{
			base.Cleanup();
		}
		public override bool Read(FormatReader reader, BuildTargetType buildTarget)
		{
			var parser = reader.Parser;
			FormatTokenizer tk = parser.Tokenizer;
			// Limits tokenizing to this element's block; tk.Stop after the loop closes it, and it
			// always runs because the loop only exits by setting done.
			tk.Start(DataStartToken, DataEndToken);
 
			// Most recently read
			FormatToken nToken = null;
			// Holds the number token returned for a keyword; it is null when no number followed,
			// which leaves the matching has-flag false.
			FormatToken gToken = null;
			
			double centerX = 0.0;
			double centerY = 0.0;
			// Z values are optional and start at the parser default, so XCENTRE 10 and YCENTRE 20
			// with no ZCENTRE give Center (10, 20, DefaultZValue).
			double centerZ = parser.DefaultZValue;

			double startX = 0.0;
			double startY = 0.0;
			double startZ = parser.DefaultZValue;

			double endX = 0.0;
			double endY = 0.0;
			double endZ = parser.DefaultZValue;

			// Only the X and Y values get flags, because a missing Z never fails the read.
			bool hasCenterX = false;
			bool hasCenterY = false;
			bool hasStartX = false;
			bool hasStartY = false;
			bool hasEndX = false;
			bool hasEndY = false;

			bool hasRadius = false;

			bool done = false;
			while (!done)
			{
				// The loop ends only at EOF or at the block's end token; both are kept in the
				// token list when the parser stores tokens.
				nToken = tk.NextWithinDepth();
				switch (nToken.Kind)
				{
					case FormatTokenKind.EOF:
						if (parser.IsStoringTokens)
							parser.Tokens.Add(nToken);
						done = true;
						break;
					case FormatTokenKind.DataBlockEnd:
						if (parser.IsStoringTokens)
							parser.Tokens.Add(nToken);
						done = true;
						break;
					case FormatTokenKind.DataBlockStart:
						// A nested block is skipped whole, so its contents are not read as arc
						// keywords.
						tk.NextDataBlockEnd();
						break;
					case FormatTokenKind.Word:
						{
							// Upper-casing makes keywords case-insensitive, so xcentre and XCENTRE
							// reach the same case.
							string wordAsUpper = nToken.RawValue.ToUpperInvariant();
							switch (wordAsUpper)
							{                                
                                case "NAME":                                
                                case "MODEL":                                
                                case "STYLE":                                
                                case "TIME_CREATED":                                
                                case "TIME_UPDATED":                                
                                case "CHAINAGE":                                
                                case "WEIGHT":                                
                                case "COLOUR":                                
                                case "ID":                             
                                case "FUNCTION_ID":                                
                                case "BREAKLINE":                            
                                case "DRAWABLES":                            
                                case "ATTRIBUTES":
									// Keywords shared by all string elements go to the base class,
									// so name, style, colour and similar data are not parsed here.
									ReadBaseToken(nToken, parser, wordAsUpper);
									break;

								case "INTERVAL":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairInterval)) != null)
										{
											// Interval and Radius are written to the properties at
											// once, unlike the coordinates, so they keep parsed
											// values even when Read later returns false.
											Interval = gToken.NumericalValue;                                       
											ReadInterval = true;
										}
									}
									break;
								case "RADIUS":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairRadius)) != null)
										{
											Radius = gToken.NumericalValue;                                       
											// Sets both the local required flag and the public
											// ReadRadius; a repeated keyword overwrites the
											// earlier value, as for every keyword here.
											hasRadius = ReadRadius = true;
										}
									}
									break;
								case "XCENTRE":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairCenterX)) != null)
										{
											centerX = gToken.NumericalValue;
											hasCenterX = true;
										}
									}
									break;
								case "YCENTRE":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairCenterY)) != null)
										{
											centerY = gToken.NumericalValue;
											hasCenterY = true;
										}
									}
									break;
								case "ZCENTRE":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairCenterZ)) != null)
										{
											centerZ = gToken.NumericalValue;
										}
									}
									break;
								case "XSTART":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairStartX)) != null)
										{
											startX = gToken.NumericalValue;
											hasStartX = true;
										}
									}
									break;
								case "YSTART":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairStartY)) != null)
										{
											startY = gToken.NumericalValue;
											hasStartY = true;
										}
									}
									break;
								case "ZSTART":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairStartZ)) != null)
										{
											startZ = gToken.NumericalValue;
										}
									}
									break;
								case "XEND":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairEndX)) != null)
										{
											endX = gToken.NumericalValue;
											hasEndX = true;
										}
									}
									break;
								case "YEND":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairEndY)) != null)
										{
											endY = gToken.NumericalValue;
											hasEndY = true;
										}
									}
									break;
								case "ZEND":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairEndZ)) != null)
										{
											endZ = gToken.NumericalValue;
										}
									}
									break;

								default:
									{
										// Unknown words are marked and stored on the parser, but
										// the loop goes on; the message cites the block's start
										// position, not the word's own.
										nToken.IsUnexpected = true;
										nToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
											nToken.RawValue, DataStartToken.Line, DataStartToken.Column);
										parser.StoreBadToken(nToken);
									}
									break;
							}
						}
						break;
					default:
						{
							// Any other token kind is recorded the same way, and it also does not
							// end the read.
							nToken.IsUnexpected = true;
							nToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
								nToken.Kind, nToken.RawValue, DataStartToken.Line, DataStartToken.Column);
							parser.StoreBadToken(nToken);
						}
						break;
				}
			}
			tk.Stop();
			// All six X/Y coordinates and the radius must be present; otherwise Start, End and
			// Center keep their earlier values, ErrorCondition is set and the caller gets false.
			if (!hasCenterX || !hasCenterY || !hasStartX || !hasStartY || !hasEndX || !hasEndY || !hasRadius)
			{
				ErrorCondition = Localizer.GetString("ElmErrArcHasMissingData");
				return false;
			}
			Start = new Vec3D(startX, startY, startZ);
			End = new Vec3D(endX, endY, endZ);
			Center = new Vec3D(centerX, centerY, centerZ);
			return true;
		}
		/// <summary>
		/// Returns true for every build target.
		/// </summary>
		public override bool CanBuild(BuildTargetType target)
		{
			return true;
		}
		/// <summary>
		/// Appends one line per value after the base summary, each ending in \n; the read flags
		/// show whether Radius and Interval came from the file or were left from before.
		/// </summary>
		public override string AsString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.AsString());
			sb.AppendFormat("Radius : {0} (read:{1})\n", Radius, ReadRadius);
			sb.AppendFormat("Interval : {0} (read:{1})\n", Interval, ReadInterval);
			sb.AppendFormat("Center : {0}, {1}, {2}\n", Center.X, Center.Y, Center.Z);
			sb.AppendFormat("Start : {0}, {1}, {2}\n", Start.X, Start.Y, Start.Z);
			sb.AppendFormat("End : {0}, {1}, {2}\n", End.X, End.Y, End.Z);
			return sb.ToString();
		}
	}
}
