/*
 * Returns a string value for a parameter given by its name string.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue (string Param);
	}	
}
