/*
 * Parses one circle element from its data block and keeps a centre, a radius and an optional
 * interval. Read walks the tokenizer across the block and passes the shared string keywords to the
 * base class. It assigns Center only after both centre coordinates and the radius are found.
 * Boundary2D and AsString read Center afterwards, so they reflect the file only after Read has
 * returned true. Bad words and tokens are stored on the parser without ending the read.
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
	public class StringCircle : StringElement
	{
		/// <summary>
		/// Assigned only when Read succeeds; Z falls back to the parser's DefaultZValue when
		/// ZCENTRE is missing or has no number.
		/// </summary>
		public Vec3D Center { get; set; }

		public bool ReadRadius { get; set; }
		public double Radius { get; set; }

		/// <summary>
		/// Optional value: ReadInterval shows whether INTERVAL supplied a number during the last
		/// read.
		/// </summary>
		public bool ReadInterval { get; set; }
		public double Interval { get; set; }


		public override StringElementType ElementType
		{
			get { return StringElementType.Circle; }
		}
		public override bool IsSupported => true;

		/// <summary>
		/// Built from Center alone, so the area is the single centre point, whatever the Radius.
		/// </summary>
		public override Boundary Boundary2D
		{
			get
			{
				Boundary boundary = new Boundary();
				boundary.Apply(Center);
				return boundary;
			}
		}

        public StringCircle() : base()
        {
            Initialize();
        }
        public StringCircle(            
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
		/// Guarded by Disposed, so base disposal happens once even if Dispose is called again.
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
			// Restricts the tokenizer to this element's block; tk.Stop below closes it, and the
			// loop has no early return, so Stop always runs.
			tk.Start(DataStartToken, DataEndToken);
 
			// Most recently read
			FormatToken nToken = null;
			FormatToken gToken = null;
			
			double centerX = 0.0;
			double centerY = 0.0;
			// Only X and Y are required; for example, XCENTRE 5, YCENTRE 7 and RADIUS 2 with no
			// ZCENTRE give Center (5, 7, DefaultZValue).
			double centerZ = parser.DefaultZValue;

			bool hasCenterX = false;
			bool hasCenterY = false;

			bool hasRadius = false;

			bool done = false;
			while (!done)
			{
				// Each pass takes one token at the current depth; EOF and the block end both
				// finish the loop.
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
						// Skips the nested block up to its end, so nothing inside it is parsed as
						// circle data.
						tk.NextDataBlockEnd();
						break;
					case FormatTokenKind.Word:
						{
							// Upper-casing makes the keyword match case-insensitive.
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
									// The base class parses the keywords shared by all elements.
									ReadBaseToken(nToken, parser, wordAsUpper);
									break;

								case "INTERVAL":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairInterval)) != null)
										{
											Interval = gToken.NumericalValue;                                       
											ReadInterval = true;
										}
									}
									break;
								case "RADIUS":
									{
										if ((gToken = parser.HandOffKeyValPairKeywordNumber(nToken, FormatTokenKind.KeyValPairRadius)) != null)
										{
											// Written straight to the property, so Radius keeps a
											// parsed value even if Read later fails for a missing
											// centre coordinate.
											Radius = gToken.NumericalValue;                                       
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
								default:
									{
										// Unrecognised words, including arc-only keywords such as
										// XSTART, are flagged and stored, and reading continues.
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
							nToken.IsUnexpected = true;
							nToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
								nToken.Kind, nToken.RawValue, DataStartToken.Line, DataStartToken.Column);
							parser.StoreBadToken(nToken);
						}
						break;
				}
			}
			tk.Stop();
			// Any missing required value sets ErrorCondition and returns false without changing
			// Center.
			if (!hasCenterX || !hasCenterY || !hasRadius)
			{
				ErrorCondition = Localizer.GetString("ElmErrCircleHasMissingData");
				return false;
			}
			Center = new Vec3D(centerX, centerY, centerZ);
			return true;
		}
		public override bool CanBuild(BuildTargetType target)
		{
			return true;
		}
		public override string AsString()
		{
			// Summary lines follow the base text; the read flags tell values parsed from the file
			// apart from ones left over.
			StringBuilder sb = new StringBuilder();
			sb.Append(base.AsString());
			sb.AppendFormat("Radius : {0} (read:{1})\n", Radius, ReadRadius);
			sb.AppendFormat("Interval : {0} (read:{1})\n", Interval, ReadInterval);
			sb.AppendFormat("Center : {0}, {1}, {2}\n", Center.X, Center.Y, Center.Z);
			return sb.ToString();
		}
	}
}
