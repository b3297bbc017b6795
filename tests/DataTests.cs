/*
 * Checks, without the phone, that SQliteManager inserts and then updates by key, how JSON answers
 * yield their first data element, how menu visibility filters the top items, and how CubeUser is
 * built from a user data answer and stored.
 */
using System;
using System.IO;
using System.Linq;
using AlmeRio.Mobile.Client.Models;
using AlmeRio.Mobile.Client.Sqlite;
using AlmeRio.Mobile.Web.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace handyCubes.Tests
{
    public class DataTests
    {
        [Fact]
        public void SaveObjectInsertsThenUpdatesAndGetItemsFilters()
        {
            // The database lands under XDG_DATA_HOME, so a fresh folder gives an empty store;
            // since the variable is process-wide, test parallelization is disabled for the
            // assembly.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            var store = new SQliteManager();
            var first = new BaseObject() { Label = "Rohbau", RefID = 1 };
            store.SaveObject(first);
            store.SaveObject(new BaseObject() { Label = "Dach", RefID = 2 });
            first.Label = "Rohbau fertig";
            // Saving the same object a second time updates its row rather than adding one, so two
            // rows remain and RefID 1 carries the new label.
            store.SaveObject(first);

            Assert.Equal(2, store.GetItems<BaseObject>().Count);
            Assert.Equal("Rohbau fertig", Assert.Single(store.GetItems<BaseObject>(o => o.RefID == 1)).Label);
        }

        [Fact]
        public void AnswersGiveTheFirstDataElementOrNothing()
        {
            // The answer holds two elements; both readers must give only the first.
            string answer = "{\"data\":[{\"Label\":\"erstes\"},{\"Label\":\"zweites\"}]}";
            Assert.Equal("erstes", BaseObject.FromJson<BaseObject>(answer).Label);
            Assert.Equal("erstes", JsonResponse.FromJson(answer).ToObject<BaseObject>(answer).Label);
            // An answer without a data array gives null, and so does an empty array on the next
            // lines.
            Assert.Null(JsonResponse.FromJson("{\"error\":\"x\"}"));
            Assert.Null(BaseObject.FromJson<BaseObject>("{\"error\":\"x\"}"));
            Assert.Null(BaseObject.FromJson<BaseObject>("{\"data\":[]}"));
            // ParseResult passes that null on instead of wrapping it in a result with null Data.
            Assert.Null(new GetUserDataCommand().ParseResult("{}"));
        }

        [Fact]
        public void OnlyVisibleTopItemsAreListed()
        {
            MainMenuItems items = MainMenuItems.Create();
            // Hiding a top item drops it from the visible list, while hiding a sub item leaves the
            // SubItems count at two.
            items[1].IsVisible = false;
            items[0].SubItems[0].IsVisible = false;

            Assert.Equal(new[] { "Bautagebuch", "Einstellungen" }, items.GetVisibleMainMenuItems().Select(i => i.Caption));
            Assert.Equal(2, items[0].SubItems.Count);
        }

        [Fact]
        public void CubeUserComesFromUserDataResult()
        {
            // Newtonsoft reads byte arrays from base64 strings, so Image arrives as the two bytes
            // asserted below.
            var result = (GetUserDataResult)new GetUserDataCommand().ParseResult(
                "{\"data\":[{\"UserID\":5,\"Label\":\"Anna\",\"Company\":\"Bau AG\",\"Image\":\"AQI=\",\"EMailAccountIDs\":[3,4],\"EnvironmentID\":9}]}");
            CubeUser user = CubeUser.FromUserDataResult(result);

            Assert.Equal(5, user.ID);
            Assert.Equal("Bau AG", user.Company);
            Assert.Equal(new byte[] { 1, 2 }, user.Image);
            Assert.Equal(new long[] { 3, 4 }, user.EMailAccountIDs);
            Assert.Equal(9, user.EnvironmentID);
            // A null result gives a null user, and a new CubeUser starts with an empty, not null,
            // id array.
            Assert.Null(CubeUser.FromUserDataResult(null));
            Assert.Empty(new CubeUser().EMailAccountIDs);

            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            var store = new SQliteManager();
            // Two saves of the same ID keep one row, with the later company and the id array
            // intact after the round trip.
            store.SaveObject(user);
            user.Company = "Bau GmbH";
            store.SaveObject(user);
            CubeUser stored = Assert.Single(store.GetItems<CubeUser>());
            Assert.Equal(5, stored.ID);
            Assert.Equal("Bau GmbH", stored.Company);
            Assert.Equal(new long[] { 3, 4 }, stored.EMailAccountIDs);
        }
    }
}
