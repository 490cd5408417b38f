/*
 * Plain data holder pairing a product id with a description.
 */
namespace FenvoMex {
    public class BrandingProducts {
        public int ProductId;

        public string Description;
    }
}
