/*
 * The namespace of the game's shared patterns. Player, Grass and HasLandBase import it; nothing in
 * it is in use.
 */
namespace VeltaVan.Pattern
{
}
