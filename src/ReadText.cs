/*
 * Loads a CSV text asset into a flat array of fields on Awake, and GetProblemData slices out one
 * problem's m_ProblemFieldSize consecutive fields by one-based number.
 */
using UnityEngine;
public class ReadText : MonoBehaviour {
	public TextAsset textAsset;
	public string[] m_StrData;
	public int m_ProblemFieldOffset = 27;
	public int m_ProblemFieldSize = 27;

	public enum PROB : int {
		NO,
		LEVEL,
		NO_SUB,
		Q_FIG,
		A_FIG,
		ANSWER,
		UNIT,
		HINT, EXP1, EXP2, EXP3, EXP4, EXP5, EXP6, EXP7, EXP8, EXP9,
		EN_HINT, EN_EXP1, EN_EXP2, EN_EXP3, EN_EXP4, EN_EXP5, EN_EXP6, EN_EXP7, EN_EXP8, EN_EXP9,
	}
	void Awake( ) {

		// Joins lines ending in ",[cr]" into one record, keeps doubled quotes as single quotes,
		// drops other quotes and hyphens, and swaps "cm" for its single-character symbol before
		// splitting on commas.
		m_StrData = textAsset.text.Replace( ",[cr]\r\n", "," )
			.Replace( ",[cr]\n\r", "," )
			.Replace( ",[cr]\r", "," )
			.Replace( ",[cr]\n", "," )
			.Replace( "\"\"", "[dq]" )
			.Replace( "\"", string.Empty )
			.Replace( "[dq]", "\"" )
			.Replace( "cm", "㎝" )
			.Replace( "-", string.Empty )
			.Split( new string[] { "," }, System.StringSplitOptions.None );
		int	j	= 0;
		string str = string.Empty;
		for ( int i = 0; i < m_StrData.Length; ++i ) {
			str = m_StrData[ i ];
			if ( str.Length == 0 ) {
				m_StrData[ j ] = str;
				++j;
				continue;
			}
			m_StrData[ j ] = str;
			++j;
		}
	}

	void Start() {
	}
	
	void Update() {
	}
	public string[] GetProblemData( int problem_no ) {
		string[] problem = new string[ m_ProblemFieldSize ];
		--problem_no;
		for ( int i = 0; i < m_ProblemFieldSize; ++i ) {
			// Problem 1 starts at index m_ProblemFieldOffset; with both values at 27, problem 2
			// starts at 54.
			problem[ i ] = m_StrData[ m_ProblemFieldOffset + m_ProblemFieldSize * problem_no + i ];
		}
		return problem;
	}

}
