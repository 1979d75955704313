/*
 * Field keeps a string and gives it back unchanged from ToString.
 */
using UnityEngine;


public class Field
{
	private readonly string parameter;
	
	public Field(string parameter)
	{
		this.parameter = parameter;
	}
	
	public override string ToString()
	{
		return parameter;
	}
}
