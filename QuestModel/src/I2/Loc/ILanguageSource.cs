/*
 * Exposes a LanguageSourceData that can be read and written through the SourceData property.
 */
namespace I2.Loc
{
	public interface ILanguageSource
	{
		LanguageSourceData			SourceData			{ get; set; }
	}
}
