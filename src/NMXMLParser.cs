using System;

/// <summary>
/// XML 노드 타입
/// </summary>
public enum XMLNodeType
{
	/// <summary>
	/// Text is zero, so a default node type is Text.
	/// </summary>
	Text = 0,	///< 텍스트 노드
	Element,	///< 엘리먼크 노드
}

/// <summary>
/// XML Parser 처리 상태
/// </summary>
public enum XMLParserAttrbuteMode
{
	Name = 0,		///< 엘리먼트 이름
	Assignment,		///< '='
	Value,			///< 엘리먼트 값
}

/// <summary>
/// XML Lexer
/// </summary>
public enum XMLTokenType
{
	/// <summary>
	/// None is zero, so an unset token reads as None; the others count up implicitly.
	/// </summary>
	None = 0,
	Declaration,	///< '<?'
	EntityElement,	///< '<!'
	/// <summary>
	/// StartElement is '&lt;' alone, so '&lt;/', '&lt;?' and '&lt;!' must be checked before it.
	/// </summary>
	StartElement,	///< '<'
	EndElement,		///< '</'
	Attribute,
	Text,
	Entity,			///< '&'
}
