/*
 * Plain data holder linking a media file name to its product, page, media id and order.
 */
namespace FenvoMex {
    public class ProductMedia {
        public int PageId;
        public int ProductId;
        public int MediaId;
        public int Order;
        public string FileName;

        public ProductMedia() { }
    }
}
