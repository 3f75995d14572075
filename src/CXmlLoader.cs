/*
 * Declares an empty class with only a parameterless constructor.
 */
using UnityEngine;

public class CXmlLoader 
{
	

	public CXmlLoader()
	{
	}
}
