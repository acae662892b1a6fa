using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD {
  public class StringPipeline : StringElement {
    #region Support/Inner Records

    /// <summary>
    /// Stores the record properties for a horizontal intersection point
    /// </summary>
    public struct HipRecord {

      #region Fields

      public Vec2D Coordinate;
      public double Radius;
      public double LeftSpiralLength;
      public bool UseLeftSpiralLength;
      public double RightSpiralLength;
      public bool UseRightSpiralLength;

      #endregion

      #region Constructors

      public HipRecord (Vec2D coordinate, double radius) {
        Coordinate = coordinate;
        Radius = radius;
        LeftSpiralLength = 0;
        RightSpiralLength = 0;
        UseLeftSpiralLength = false;
        UseRightSpiralLength = false;
      }

      public HipRecord (Vec2D coordinate, double radius, double leftLength, bool useLeftLength,
          double rightLength, bool useRightLength) {
        Coordinate = coordinate;
        Radius = radius;
        LeftSpiralLength = leftLength;
        RightSpiralLength = rightLength;
        UseLeftSpiralLength = useLeftLength;
        UseRightSpiralLength = useRightLength;
      }

      #endregion
    }

    /// <summary>
    /// Stores the record properites for a vertical intersection point
    /// </summary>
    public struct VipRecord {

      #region Fields

      public double Chainage;
      public double ParabolicLength;
      public double Radius;
      public AlignmentVipType VipType;
      public double Z;

      #endregion

      #region Constructors

      public VipRecord (double chainage, double z, double parabolicLength) {
        Chainage = chainage;
        Z = z;
        ParabolicLength = parabolicLength;
        Radius = 0;
        VipType = AlignmentVipType.Parabola;
      }

      public VipRecord (double chainage, double z, double radius, AlignmentVipType vipType) {
        Chainage = chainage;
        Z = z;
        ParabolicLength = 0;
        Radius = radius;
        VipType = vipType;
      }

      #endregion
    }

    #endregion

    #region Private Fields

    List<HipRecord> _hipData;
    List<VipRecord> _vipData;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the collection of horizontal intersection point records
    /// </summary>
    public IList<HipRecord> HipData {
      get { return _hipData; }
    }

    /// <summary>
    /// Gets the collecion of vertical intersection point records
    /// </summary>
    public IList<VipRecord> VipData {
      get { return _vipData; }
    }

    #endregion

    #region Public AutoProperties

    /// <summary>
    /// Gets or sets the flag indicating the parsing method to read the SpiralTypeName property
    /// </summary>
    public bool ReadSpiralTypeName { get; set; }
    /// <summary>
    /// Gets or sets the SpiralTypeName property as a string
    /// </summary>
    public string SpiralTypeName { get; set; }
    /// <summary>
    /// Gets or sets the SpiralTypeName property as a SpiralType enum
    /// </summary>
    public SpiralType SpiralType { get; set; }

    /// <summary>
    /// Gets or sets the flag indicating the parsing method to read the DrawMode property.
    /// </summary>
    public bool ReadDrawMode { get; set; }
    /// <summary>
    /// Gets or sets the DrawMode property as a numerical value.
    /// </summary>
    public int DrawMode { get; set; }

    /// <summary>
    /// Gets or sets the flag indicating the parsing method to read the Interval property
    /// </summary>
    public bool ReadInterval { get; set; }
    /// <summary>
    /// Gets or sets the Interval property as a numerical value
    /// </summary>
    public double Interval { get; set; }

    /// <summary>
    /// Gets or sets the flag indicating the parsing method to read the Diameter property
    /// </summary>
    public bool ReadDiameter { get; set; }
    /// <summary>
    /// Gets or sets the Diameter property as a numerical value
    /// </summary>
    public double Diameter { get; set; }

    /// <summary>
    /// Gets or sets the flag indicating the parsing method to read the Length property
    /// </summary>
    public bool ReadLength { get; set; }
    /// <summary>
    /// Gets or sets the Length property as a numerical value
    /// </summary>
    public double Length { get; set; }

    #endregion

    #region Public Properties (Virtual Overrides)

    /// <summary>
    /// Gets the 2D boundary for the polyline.
    /// </summary>
    public override Boundary Boundary2D {
      get {
        if (_hipData.Count == 0) {
          return null;
        }
        Boundary boundary = new Boundary();
        foreach(HipRecord record in _hipData) {
          boundary.Apply(record.Coordinate);
        }
        return boundary;
      }
    }

    /// <summary>
    /// Gets the type of element as represented in the string section of a MSDF file.
    /// </summary>
    public override StringElementType ElementType {
      get { return StringElementType.Pipeline; }
    }

    /// <summary>
    /// Gets a flag indicated whether CVE supports the element or not.
    /// </summary>
    public override bool IsSupported {
      get { return true; }
    }

    #endregion

    #region Constructors

    public StringPipeline () 
      : base() {
      Initialize();
    }

    public StringPipeline (string name, FormatToken start, FormatToken end, double nullValue,
      BreaklineType breaklineType, string colorName, string styleName)
    : base(name, start, end, nullValue, breaklineType, colorName, styleName) {
      Initialize();
    }

    #endregion

    #region Initialize

    /// <summary>
    /// Initializes the class members
    /// </summary>
    private void Initialize ()
    {
      SpiralType = SpiralType.Unknown;
      _hipData = new List<HipRecord>();
      _vipData = new List<VipRecord>();
    }

    #endregion

    #region Base Class Overrides

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if (!Disposed) {
        if (disposing) {
          _hipData.Clear();
          _hipData = null;

          _vipData.Clear();
          _vipData = null;
        }
        base.Dispose(disposing);
        Disposed = true;
      }
    }

    /// <summary>
    /// Cleans up unwanted elements in preparation for garbage collection
    /// </summary>
    public override void Cleanup () {
      _hipData.Clear();
      _vipData.Clear();
      base.Cleanup();
    }

    /// <summary>
    /// Reads the start/end formatted separated data structure and stores the data based on the embedded keywords
    /// </summary>
    /// <param name="reader">Instance of format reader class</param>
    /// <param name="buildTarget">Indicates whether the data is read for a data checking purpose</param>
    /// <returns>True if reading occurred without error; false otherwise</returns>
    public override bool Read (FormatReader reader, BuildTargetType buildTarget) {
      FormatParser parser = reader.Parser;
      FormatTokenizer tokenizer = parser.Tokenizer;

      // advance to the data start token
      tokenizer.Start(DataStartToken, DataEndToken);

      FormatToken token = null;
      FormatToken valueToken = null;

      while (true) {
        token = tokenizer.NextWithinDepth();
        switch (token.Kind) {
          case FormatTokenKind.EOF:
            if (parser.IsStoringTokens) {
              parser.Tokens.Add(token);
            }
            goto InterruptByError;
          case FormatTokenKind.Word:
            string word = token.RawValue.ToUpperInvariant();
            switch (word) {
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
                ReadBaseToken(token, parser, word);
                break;
              case "INTERVAL":
                valueToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairInterval);
                if (valueToken != null) {
                  Interval = valueToken.NumericalValue;
                  ReadInterval = true;
                }
                break;
              case "DRAW_MODE":
                valueToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairDrawMode);
                if (valueToken != null) {
                  DrawMode = (int)valueToken.NumericalValue;
                  ReadDrawMode = true;
                }
                break;
              case "DIAMETER":
                valueToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairDiameter);
                if (valueToken != null) {
                  Diameter = valueToken.NumericalValue;
                  ReadDiameter = true;
                }
                break;
              case "LENGTH":
                valueToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairLength);
                if (valueToken != null) {
                  Length = valueToken.NumericalValue;
                  ReadLength = true;
                }
                break;
              case "SPIRAL_TYPE":
                SpiralType = parser.HandOffKeyValPairKeywordSpiralType(token);
                if (SpiralType != SpiralType.Unknown) {
                  ReadSpiralTypeName = true;
                }
                SpiralTypeName = token.RawValue;
                break;
              case "HIPDATA":
                if (ReadHipData(reader, token) == false) {
                  token.IsUnexpected = true;
                  token.ErrorCondition = string.Format (Localizer.GetString ("TokErrFailedToReadStringData"),
                    DataStartToken.Line, DataStartToken.Column);
                  goto InterruptByError;
                }
                break;
              case "VIPDATA":
                if (ReadVipData(reader, token) == false) {
                  token.IsUnexpected = true;
                  token.ErrorCondition = string.Format (Localizer.GetString ("TokErrFailedToReadStringData"),
                    DataStartToken.Line, DataStartToken.Column);
                  goto InterruptByError;
                }
                break;
              default:
                token.IsUnexpected = true;
                token.ErrorCondition = string.Format (Localizer.GetString ("TokErrUnrecognizedWordInString"),
                  token.RawValue, DataStartToken.Line, DataStartToken.Column);
                parser.StoreBadToken(token);
                break;
            }
            break;
          default:
            token.IsUnexpected = true;
            token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
              token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
            parser.StoreBadToken(token);
            break;
        }
      }
    InterruptByError :
      // stop the tokenizer of this data section
      tokenizer.Stop();

      return CanBuild (buildTarget);
    }

    /// <summary>
    /// Reads the HipData format section that encapsualtes the horizontal intersection points for this breakline
    /// </summary>
    /// <param name="reader">Refers to the parent format reader instance</param>
    /// <param name="dataToken">Refers to the HipData token node</param>
    /// <returns>True if the read was fine; false otherwise.</returns>
    private bool ReadHipData (FormatReader reader, FormatToken dataToken) {

      if (_hipData.Count != 0) {
        _hipData.Clear();
      }

      FormatParser parser = reader.Parser;
      FormatTokenizer tokenizer = parser.Tokenizer;

      // peek and verify this is the data block
      if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart) {
        return false;
      }

      dataToken.RawValue = null;
      dataToken.SpecificKind = FormatTokenKind.KeywordHipDataBlock;
      FormatToken startToken = tokenizer.Next();

      if (parser.IsStoringTokens) {
        parser.Tokens.Add(dataToken);
        parser.Tokens.Add(startToken);
      }

      FormatToken spil1Token = null;
      FormatToken spil2Token = null;
      FormatToken spil1Value = null;
      FormatToken spil2Value = null;

      bool abort = false;
      double x = 0;
      double y = 0;
      int count = 0;
      FormatToken token = null;

      while (true) {
        token = tokenizer.Next();

        switch (token.Kind) {
          case FormatTokenKind.EOF:
            abort = true;
            token.IsUnexpected = true;
            string errString = Localizer.GetString ("TokErrUnexpectedEOF");
            token.ErrorCondition = errString;
            ErrorCondition = errString;
            parser.StoreBadToken(token);
            goto interuptByAbort;

          case FormatTokenKind.DataBlockEnd:
            if (parser.IsStoringTokens) {
              parser.Tokens.Add(token);
            }
            goto interuptByAbort;

          case FormatTokenKind.DataBlockStart:
            // embedded comment block: skip it
            tokenizer.NextDataBlockEnd();
            continue;

          case FormatTokenKind.Number:
            if (token.ConvertToNumericalValue() == false) {
              abort = true;
              ErrorCondition = string.Format ((Localizer.GetString("TokErrCorruptNumericalValueInStringData")),
                token.RawValue, DataStartToken.Line, DataStartToken.Column);
              parser.HandleUnexpectedToken(token);
              goto interuptByAbort;
            }
            switch (count) {
              case 0:
                x = token.NumericalValue;
                count++;
                break;

              case 1:
                y = token.NumericalValue;
                count++;
                break;

              case 2:
                double radius = token.NumericalValue;
                FormatToken nextToken;
                bool readingSpirals = true;
                do {
                  nextToken = tokenizer.Peek();
                  if (nextToken.Kind != FormatTokenKind.Word) {
                    break;
                  }
                  switch (nextToken.RawValue.ToUpperInvariant()) {
                    case "SPIL1":
                      spil1Token = tokenizer.Next();
                      spil1Value = tokenizer.Next();
                      if (spil1Value.Kind != FormatTokenKind.Number) {
                        abort = true;
                        ErrorCondition = string.Format (Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil1"),
                          spil1Value.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(spil1Value);
                        goto interuptByAbort;
                      
                      }
                      if (spil1Value.ConvertToNumericalValue() == false) {
                        abort = true;
                        ErrorCondition = string.Format (Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil1"),
                          spil1Value.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(spil1Value);
                        goto interuptByAbort;
                      }
                      break;
                    case "SPIL2":
                      spil2Token = tokenizer.Next();
                      spil2Value = tokenizer.Next();
                      if (spil2Value.Kind != FormatTokenKind.Number) {
                        abort = true;
                        ErrorCondition = string.Format (Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil2"),
                          spil2Value.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(spil2Value);
                        goto interuptByAbort;
                      
                      }
                      if (spil2Value.ConvertToNumericalValue() == false) {
                        abort = true;
                        ErrorCondition = string.Format (Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil2"),
                          spil2Value.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(spil2Value);
                        goto interuptByAbort;
                      
                      }
                      break;
                    default:
                      readingSpirals = false;
                      break;
                  }
                } while (readingSpirals && (spil1Token == null || spil2Token == null));

                // store a record
                double leftSpiralLength = 0;
                double rightSpiralLength = 0;
                bool useLeftLength = false;
                bool useRightLength = false;
                if (spil1Token != null) {
                  spil1Token.SpecificKind = FormatTokenKind.KeyValPairSpil1;
                  spil1Token.RawValue = string.Empty;
                  useLeftLength = true;
                  leftSpiralLength = spil1Value.NumericalValue;
                  spil1Value.SpecificKind = FormatTokenKind.KeyValPairValue;
                }
                if (spil2Token != null) {
                  spil2Token.SpecificKind = FormatTokenKind.KeyValPairSpil2;
                  spil2Token.RawValue = string.Empty;
                  useRightLength = true;
                  rightSpiralLength = spil2Value.NumericalValue;
                  spil2Value.SpecificKind = FormatTokenKind.KeyValPairValue;
                }
                _hipData.Add(new HipRecord (new Vec2D (x, y), radius,
                  leftSpiralLength, useLeftLength, rightSpiralLength, useRightLength));
                count = 0;
                break;
            }
            if (parser.IsStoringTokens) {
              token.SpecificKind = FormatTokenKind.Value;
              parser.Tokens.Add(token);
              if (spil1Token != null) {
                parser.Tokens.Add(spil1Token);
                parser.Tokens.Add(spil1Value);
              }
              if (spil2Token != null) {
                parser.Tokens.Add(spil2Token);
                parser.Tokens.Add(spil2Value);
              }
            }
            spil1Token = null;
            spil2Token = null;
            spil1Value = null;
            spil2Value = null;
            break;

          default:
            abort = true;
            token.IsUnexpected = true;
            errString = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
            token.ErrorCondition = errString;
            ErrorCondition = errString;
            parser.StoreBadToken(token);
            break;
        }
        if (abort) {
          break;
        }
      }
    interuptByAbort:
      return !abort;
    }

    /// <summary>
    /// Reads the VipData format section that encapsualtes the vertical intersection points for this breakline
    /// </summary>
    /// <param name="reader">Refers to the parent format reader instance</param>
    /// <param name="dataToken">Refers to the VipData token node</param>
    /// <returns>True if the read was fine; false otherwise.</returns>
    private bool ReadVipData (FormatReader reader, FormatToken dataToken) {

      if (_vipData.Count != 0) {
        _vipData.Clear();
      }

      FormatParser parser = reader.Parser;
      FormatTokenizer tokenizer = parser.Tokenizer;

      // peek and verify this is the data block
      if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart) {
        return false;
      }

      dataToken.RawValue = null;
      dataToken.SpecificKind = FormatTokenKind.KeywordVipDataBlock;
      FormatToken startToken = tokenizer.Next();

      if (parser.IsStoringTokens) {
        parser.Tokens.Add(dataToken);
        parser.Tokens.Add(startToken);
      }

      FormatToken spil1Token = null;

      bool abort = false;
      double station = 0;
      double distX = 0;
      double originY = 0;
      int count = 0;
      FormatToken token = null;
      string errString;

      while (true) {
        token = tokenizer.Next();
        switch (token.Kind) {
          case FormatTokenKind.EOF:
            abort = true;
            token.IsUnexpected = true;
            ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
            parser.StoreBadToken(token);
            goto interuptByAbort;

          case FormatTokenKind.DataBlockEnd:
            if (parser.IsStoringTokens) {
              parser.Tokens.Add(token);
            }
            goto interuptByAbort;

          case FormatTokenKind.DataBlockStart:
            // embedded comment block: skip it
            tokenizer.NextDataBlockEnd();
            continue;

          case FormatTokenKind.Number:
            spil1Token = null;
            if (token.ConvertToNumericalValue() == false) {
              abort = true;
              ErrorCondition = string.Format (Localizer.GetString ("TokErrCorruptNumericalValueInStringData"),
                token.RawValue, DataStartToken.Line, DataStartToken.Column);
              parser.HandleUnexpectedToken(token);
              goto interuptByAbort;
            }
            switch (count) {
              case 0:
                station = token.NumericalValue;
                count++;
                break;
              case 1:
                distX = token.NumericalValue;
                count++;
                break;
              case 2:
                originY = token.NumericalValue;

                // an optional trailing word gives the vertical curve type
                FormatToken peek = tokenizer.Peek();
                if (peek.Kind == FormatTokenKind.Word) {
                  if (string.Compare (peek.RawValue.ToUpperInvariant(), "PARABOLA", true, 
                      CultureInfo.InvariantCulture) == 0) {

                    spil1Token = tokenizer.Next();
                    spil1Token.SpecificKind = FormatTokenKind.KeyValPairVipTypeParabola;
                    spil1Token.RawValue = string.Empty;
                    _vipData.Add(new VipRecord(station, distX, originY));
                    count = 0;

                  } else if (string.Compare (peek.RawValue.ToUpperInvariant(), "CIRCLE", true, 
                      CultureInfo.InvariantCulture) == 0) {

                    spil1Token = tokenizer.Next();
                    spil1Token.SpecificKind = FormatTokenKind.KeyValPairVipTypeCircle;
                    spil1Token.RawValue = string.Empty;
                    _vipData.Add(new VipRecord (station, distX, originY, AlignmentVipType.Circle));
                    count = 0;
                  }
                } else {
                  // store a default parabolic record
                  _vipData.Add(new VipRecord (station, distX, originY));
                  count = 0;
                }
                break;
            }
            if (parser.IsStoringTokens) {
              token.SpecificKind = FormatTokenKind.Value;
              parser.Tokens.Add(token);
              if (spil1Token != null) {
                parser.Tokens.Add(spil1Token);
              }
            }
            break;

          default:
            abort = true;
            token.IsUnexpected = true;
            errString = Localizer.GetString("TokErrUnrecognizedTokenInStringData");
            ErrorCondition = token.ErrorCondition = string.Format(errString,
                token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
            parser.StoreBadToken(token);
            break;
        }
        if (abort) {
          break;
        }
      }
    interuptByAbort:
      return !abort;
    }

    /// <summary>
    /// Gets the coordinate for the point at the specified index
    /// </summary>
    public override Vec3D GetCoordinate (int index) {
      HipRecord record = _hipData[index];
      return new Vec3D (record.Coordinate.X, record.Coordinate.Y, 0);
    }

    /// <summary>
    /// Gets the point coordinates of the geometry as a flat 1D array in the order of { X1, Y1, Z1, X2, Y2, }
    /// </summary>
    /// <returns>Array of { X1, Y1, Z1, X2, Y2, Z2, .... }</returns>
    public override double[] GetCoordinateArray () {
      double[] xyz = new double[_hipData.Count * 3];
      for (int i = 0, j = 0; i < _hipData.Count; i++) {
        xyz[j++] = _hipData[i].Coordinate.X;
        xyz[j++] = _hipData[i].Coordinate.Y;
        xyz[j++] = 0;
      }
      return xyz;
    }

    /// <summary>
    /// Gets the point coordinates of the geometry as a flat 1D array in the order of { X1, Y1, Z1, X2, Y2, Z2, .... }
    /// </summary>
    /// <param name="defaultZ">This will be the value of the Z-coordinates in the array.</param>
    /// <returns>Array of { X1, Y1, defaultZ, X2, Y2, defaultZ, .... }</returns>
    /// <remarks>The point GeometryArray only returns the X,Y coordinates of the vertices that define
    /// this element.  This override adds the Z-coordinate that the user provides to make the
    /// dimension count right for API entities that are 3D.</remarks>
    public override double[] GetCoordinateArray (double defaultZ) {
      double[] xyz = new double[_hipData.Count * 3];
      for (int i = 0, j = 0; i < _hipData.Count; i++) {
        xyz[j++] = _hipData[i].Coordinate.X;
        xyz[j++] = _hipData[i].Coordinate.Y;
        xyz[j++] = defaultZ;
      }
      return xyz;
    }

    /// <summary>
    /// Returns false if the data doesn't support this MSDF element type
    /// </summary>
    /// <param name="target">Civil3D</param>
    /// <returns></returns>
    public override bool CanBuild (BuildTargetType target) {
      switch (target) {
        case BuildTargetType.AutodeskCivil3D:
          if (_hipData.Count < 2) {
            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
            return false;
          }
          return true;
        case BuildTargetType.Dynamite:
          return false;
      }
      return false;
    }

    /// <summary>
    /// An Element class in as string format.
    /// </summary>
    /// <returns>An element bound in a string format.</returns>
    public override string AsString () {
      StringBuilder builder = new StringBuilder();

      builder.Append(base.AsString());

      builder.AppendFormat("SpiralTypeName : {0} (read:{1})\n", SpiralTypeName, ReadSpiralTypeName);
      builder.AppendFormat("SpiralType : {0}\n", SpiralType);
      builder.AppendFormat("DrawMode : {0} (read:{1})\n", DrawMode, ReadDrawMode);
      builder.AppendFormat("Interval : {0} (read:{1})\n", Interval, ReadInterval);
      builder.AppendFormat("Diameter : {0} (read:{1})\n", Diameter, ReadDiameter);
      builder.AppendFormat("Length : {0} (read:{1})\n", Length, ReadLength);

      builder.Append("\nHIP:\n");

      for (int i = 0; i < _hipData.Count; i++) {
        HipRecord record = _hipData[i];

        if (record.UseLeftSpiralLength && record.UseRightSpiralLength) {
          builder.AppendFormat("{0}: {1}, {2}, {3}, spil1:{4}, spil2:{5}\n",
              i, record.Coordinate.X, record.Coordinate.Y, record.Radius,
                  record.LeftSpiralLength, record.RightSpiralLength);
        } else if (record.UseLeftSpiralLength) {
          builder.AppendFormat("{0}: {1}, {2}, {3}, spil1:{4}\n",
              i, record.Coordinate.X, record.Coordinate.Y, record.Radius, record.LeftSpiralLength);
        } else if (record.UseRightSpiralLength) {
          builder.AppendFormat("{0}: {1}, {2}, {3}, spil2:{4}\n",
              i, record.Coordinate.X, record.Coordinate.Y, record.Radius, record.RightSpiralLength);
        } else {
          builder.AppendFormat("{0}: {1}, {2}, {3}\n",
              i, record.Coordinate.X, record.Coordinate.Y, record.Radius);
        }
      }

      builder.Append("\nVIP:\n");
      for (int i = 0; i < _vipData.Count; i++) {
        VipRecord record = _vipData[i];
        if (record.VipType == AlignmentVipType.Circle) {
          builder.AppendFormat("{0}: {1}, {2}, {3}, {4}\n",
            i, record.Chainage, record.Z, record.Radius, record.VipType);
        } else {
          builder.AppendFormat("{0}: {1}, {2}, {3}, {4}\n",
            i, record.Chainage, record.Z, record.ParabolicLength, record.VipType);
        }
      }

      return builder.ToString();
    }

    #endregion
  }
}
