/*
 * Unit tests for the contracts library: the container's factory registration and resolution by
 * generic signature, the serializer's compression and type restriction, the folder constants, the
 * guard helpers, and the models' cloning, ordering, readiness and equality rules. Each test builds
 * its own inputs and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Models;
using WeddingFun.Contracts.Utils;
using Xunit;

namespace WeddingFun.Tests
{
    public class ContractsTests
    {
        /// <summary>
        /// A serializable type defined outside the models, used to check that deserialization
        /// refuses it even though it serializes.
        /// </summary>
        [Serializable]
        private sealed class ForeignModel
        {
        }

        [Fact]
        public void ContainerResolvesFactoriesOfZeroToFourArguments()
        {
            // Each registration is keyed by its whole generic signature, so five factories
            // returning string coexist because their argument types differ; for example
            // Resolve<string, int, int>(1, 2) runs the third lambda and gives "two " + 3, that is
            // "two 3".
            var container = IocContainer.Build()
                .Register<string>(() => "none")
                .Register<string, int>((a) => "one " + a)
                .Register<string, int, int>((a, b) => "two " + (a + b))
                .Register<string, int, int, int>((a, b, c) => "three " + (a + b + c))
                .Register<string, int, int, int, int>((a, b, c, d) => "four " + (a + b + c + d));

            Assert.Equal("none", container.Resolve<string>());
            Assert.Equal("one 1", container.Resolve<string, int>(1));
            Assert.Equal("two 3", container.Resolve<string, int, int>(1, 2));
            Assert.Equal("three 6", container.Resolve<string, int, int, int>(1, 2, 3));
            Assert.Equal("four 10", container.Resolve<string, int, int, int, int>(1, 2, 3, 4));
        }

        [Fact]
        public void ContainerRefusesWhatWasNeverRegisteredOrRegisteredTwice()
        {
            var container = IocContainer.Build().Register<string>(() => "none");

            // The message lists the generic arguments in order, result type first, inside angle
            // brackets, as both asserts show.
            Assert.Equal("Missing initializer: <System.Int32>",
                Assert.Throws<NotSupportedException>(() => container.Resolve<int>()).Message);
            Assert.Equal("Missing initializer: <System.String,System.Int32>",
                Assert.Throws<NotSupportedException>(() => container.Resolve<string, int>(1)).Message);
            // Registering the same signature again must throw; ThrowsAny also accepts types
            // derived from ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => container.Register<string>(() => "again"));
        }

        [Fact]
        public void SerializerRoundTripsDeflatedContent()
        {
            var content = BinarySerializer.Serialize(new Dictionary<int, DomainModel>() { { 1, new DomainModel() { Id = 1, Name = "Music" } } });

            Assert.Equal("Music", BinarySerializer.Deserialize<Dictionary<int, DomainModel>>(content)[1].Name);
            // Reading the bytes through a DeflateStream works and yields 0 as the first byte,
            // which shows the output is Deflate-compressed rather than raw.
            Assert.Equal(0, new DeflateStream(new MemoryStream(content), CompressionMode.Decompress).ReadByte());
            // An empty byte array deserializes to null instead of throwing.
            Assert.Null(BinarySerializer.Deserialize<DomainModel>(new byte[0]));
        }

        [Fact]
        public void SerializerRefusesTypesFromOutsideTheModels()
        {
            // The second case wraps a framework type as a dictionary value, so the check must
            // cover nested types and not only the top-level one.
            Assert.Throws<SerializationException>(() => BinarySerializer.Deserialize<GameModel>(BinarySerializer.Serialize(new ForeignModel())));
            Assert.Throws<SerializationException>(() => BinarySerializer.Deserialize<Dictionary<int, GameModel>>(
                BinarySerializer.Serialize(new Dictionary<int, Version>() { { 1, new Version(1, 0) } })));
        }

        [Fact]
        public void ConstantsMakeTheNestedFolders()
        {
            // Reading the property is expected to create the folder and its parents, which the
            // Exists assert checks.
            var images = Constants.ImagesDirectory;

            Assert.True(images.Exists);
            // TrimEnd is needed because the directory paths end with a separator, as the next two
            // asserts show by comparing against a parent path plus a separator.
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NorriVik", "Wedding Battle", "Database", "Images"),
                images.FullName.TrimEnd(Path.DirectorySeparatorChar));
            Assert.Equal(Constants.DatabaseDirectory.FullName, images.Parent.FullName + Path.DirectorySeparatorChar);
            Assert.Equal(Constants.WorkspaceDirectory.FullName, Constants.DatabaseDirectory.Parent.FullName + Path.DirectorySeparatorChar);
        }

        [Fact]
        public void GuardThrowsWhenViolatedAndSmallNumbersGetTwoDigits()
        {
            // NotNull throws NullReferenceException rather than ArgumentNullException, and an
            // empty string counts as not null.
            Assert.Throws<NullReferenceException>(() => Guard.NotNull(null));
            Assert.Throws<NotSupportedException>(() => Guard.IsTrue(false));
            Assert.Throws<NotSupportedException>(() => Guard.IsFalse(true));
            Guard.NotNull("");
            Guard.IsTrue(true);
            Guard.IsFalse(false);

            // A single digit gets a leading zero; 12 already has two and stays unchanged.
            Assert.Equal("07", StringProvider.ToTwoDigits(7));
            Assert.Equal("12", StringProvider.ToTwoDigits(12));
        }

        [Fact]
        public void ModelsCloneEveryValue()
        {
            // One instance of each model with its properties set away from their defaults where
            // practical, so a clone that drops any value fails the comparison below.
            var models = new IIdentificable[]
            {
                new GameModel() { Id = 1, GameDurationOn = true },
                CompetitorModel.CreateGroom("Peter", "main", "happy", "sad"),
                new RoundModel() { Id = 2, Name = "Second", IsActive = true, RoundCountdownEnabled = true, QuestionCountdownEnabled = true, Settings = new Dictionary<string, string>() },
                new DomainModel() { Id = 3, Name = "Music" },
                new ValuationModel() { Id = 4, RoundId = 2, Valuation = 100 },
                new QuestionModel() { Id = 5, RoundId = 2, DomainId = 3, IsReady = true, ValuationId = 4, CompetitorId = 2, Question = "Where?", Image = "image" },
                new AnswerModel() { Id = 6, QuestionId = 5, Text = "Paris", IsCorrect = true },
                new TaskModel() { Id = 7, ValuationId = 4, CompetitorId = 1, Name = "Waltz", Task = "Dance", Image = "image" }
            };

            foreach (var model in models)
            {
                var clone = model.Clone();
                Assert.NotSame(model, clone);
                // Every public property is compared through reflection; xUnit compares collections
                // such as Settings by content, so a copied dictionary passes as well as a shared
                // one.
                foreach (var property in model.GetType().GetProperties())
                {
                    Assert.Equal(property.GetValue(model), property.GetValue(clone));
                }
            }
        }

        [Fact]
        public void ModelsKeepTheirRules()
        {
            var bride = CompetitorModel.CreateBride("Anna", "main", "happy", "sad");
            // A bride's Id is fixed, so assigning the groom's Id throws.
            Assert.Throws<NotSupportedException>(() => bride.Id = Constants.ID_GROOM);
            Assert.True(bride.IsBride && !bride.IsGroom);

            var valuations = new[] { new ValuationModel() { Valuation = 300 }, new ValuationModel() { Valuation = 100 } };
            // Array.Sort uses the models' own comparison, ascending by Valuation: 300, 100 becomes
            // 100, 300.
            Array.Sort(valuations);
            Assert.Equal(100, valuations[0].Valuation);

            // A task is ready only when both Name and Task are set.
            Assert.False(new TaskModel() { Name = "Waltz" }.IsReady);
            Assert.True(new TaskModel() { Name = "Waltz", Task = "Dance" }.IsReady);

            // Equality compares Id alone and ignores every other value.
            Assert.Equal(new QuestionModel() { Id = 1 }, new QuestionModel() { Id = 1, Question = "Where?" });
            Assert.Equal(new TaskModel() { Id = 1 }, new TaskModel() { Id = 1, Name = "Waltz" });
            Assert.NotEqual(new TaskModel() { Id = 1 }, new TaskModel() { Id = 2 });
        }
    }
}
