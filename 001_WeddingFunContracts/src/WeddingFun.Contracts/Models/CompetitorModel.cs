/*
 * Serializable bride or groom record holding a name and three image values. The Id is fixed at
 * construction: the setter throws, and within this class the private constructor is called only by
 * CreateBride, CreateGroom and Clone, so IsBride and IsGroom follow from the id chosen there.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class CompetitorModel : IIdentificable
    {
        private int id;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                // Code that assigns Id through IIdentificable fails here with
                // NotSupportedException; a competitor's identity can only come from the factory
                // methods or a clone.
                throw new NotSupportedException("Cannot set Id to competitor model");
            }
        }
        public string Name { get; set; }
        public string MainImage { get; set; }
        public string HappyImage { get; set; }
        public string SadImage { get; set; }

        public bool IsBride
        {
            get
            {
                return id == Constants.ID_BRIDE;
            }
        }

        public bool IsGroom
        {
            get
            {
                return id == Constants.ID_GROOM;
            }
        }

        private CompetitorModel(int id)
        {
            this.id = id;
        }

        public static CompetitorModel CreateBride(string name, string mainImage, string happyImage, string sadImage)
        {
            return new CompetitorModel(Constants.ID_BRIDE)
            {
                Name = name,
                MainImage = mainImage,
                HappyImage = happyImage,
                SadImage = sadImage
            };
        }

        public static CompetitorModel CreateGroom(string name, string mainImage, string happyImage, string sadImage)
        {
            return new CompetitorModel(Constants.ID_GROOM)
            {
                Name = name,
                MainImage = mainImage,
                HappyImage = happyImage,
                SadImage = sadImage
            };
        }

        public override string ToString()
        {
            // Gives the id, a space and the name, e.g. the bride prints as "1 " followed by Name.
            return Id + " " + Name;
        }

        public object Clone()
        {
            // Passing the private id keeps the clone's identity without going through the throwing
            // Id setter.
            return new CompetitorModel(id)
            {
                HappyImage = HappyImage,
                MainImage = MainImage,
                Name = Name,
                SadImage = SadImage
            };
        }
    }
}
