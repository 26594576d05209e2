/*
 * Implementers report a HUD prefab id and accept an Entity_HUD back.
 */
namespace Strength_In_Arms {
    public interface DrawsHUD {
        int getHUDPrefab();
        void returnHUD(Entity_HUD hud);
    }
}
