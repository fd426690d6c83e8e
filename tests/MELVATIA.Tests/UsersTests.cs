/*
 * Exercises the system user and user pages through ClientHarness against the four seeded users in
 * harness.Data. Tests fill fields, submit, and wait for the page's message or for the stored
 * record to change. Roles are checked in harness.Data.UserRoleIds, which is keyed by user id and
 * kept apart from the user records. Sent reset mails are checked in
 * harness.Data.PasswordResetEmails. A new user receives id 5, next after the seeded ones.
 */
using AngleSharp.Dom;

using MELVATIA.Model.Enums;
using MELVATIA.Web.Client;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 12 and 13: system users (list, edit, password reset e-mail) and users (list, add and edit), through the pages with the in-process gateway.
/// </summary>
public class UsersTests
{
    [Fact]
    public void BothListsShowTheStoredUsers()
    {
        using var harness = new ClientHarness();
        // Users[3] is made inactive. The system user list still links all four users, while the
        // users list summary reads "3 of 50".
        harness.Data.Users[3].IsActive = false;
        var cut = harness.Open("/systemUsers");
        cut.WaitForAssertion(() => Assert.Equal(4, cut.FindAll("tbody tr a[href^='/systemuser/']").Count), Wait);
        Assert.Contains("Kim Field", cut.Find("tbody").TextContent);

        cut = harness.Open("/users");
        cut.WaitForAssertion(() => Assert.Equal("3 of 50", cut.Find("strong").TextContent), Wait);
        Assert.Equal(4, cut.FindAll("tbody tr").Count);
        Assert.Contains("Sam Estimator", cut.Find("tbody").TextContent);
    }

    [Fact]
    public void UserIsAddedWithItsPicksOnlyWhenValidAndEditedFromTheList()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/users");
        // The add link's href is opened as its own route.
        cut = harness.Open(cut.WaitForElement("a[href='/user']", Wait).GetAttribute("href"));
        // Standard User is already checked on a new user.
        cut.WaitForAssertion(() => Assert.True(Field(cut, "Standard User").HasAttribute("checked")), Wait);
        Field(cut, "First Name").Change("Ada");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Last Name is required.", cut.Markup), Wait);
        // A missing last name blocks the save, so the seeded count of four is unchanged.
        Assert.Equal(4, harness.Data.Users.Count);

        Field(cut, "Last Name").Change("Lovelace");
        Field(cut, "Email").Change("ada@example.com");
        Field(cut, "Subsidiary").Change("1");
        Field(cut, "Division").Change("2");
        Field(cut, "Estimator").Change(true);
        Field(cut, "Delete Projects").Change(true);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Save Successful", cut.Markup), Wait);
        var user = harness.Data.Users.Single(u => u.UserId == 5);
        Assert.Equal(("Ada Lovelace", 1, 2), (user.FullName, user.SubsidiaryId, user.DivisionId));
        Assert.Equal([JobTypeEnum.Estimator], user.JobTypeIds);
        // Both role picks are stored under user id 5.
        Assert.Equal([2, 3], harness.Data.UserRoleIds[5]);

        cut = harness.Open("/users");
        cut = harness.OpenForm(cut.WaitForElement("a[href='/user/2']", Wait).GetAttribute("href"));
        Field(cut, "Subsidiary").Change("2");
        // Unchecking Edit Cost Codes leaves user 2 with role 2 only.
        Field(cut, "Edit Cost Codes").Change(false);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal([2], harness.Data.UserRoleIds[2]), Wait);
        // Users[1] is user 2. After the save, its division reads null.
        Assert.Equal((2, null), (harness.Data.Users[1].SubsidiaryId, harness.Data.Users[1].DivisionId));
    }

    [Fact]
    public void SystemUserIsCreatedEditedAndDeleted()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/systemuser");
        Field(cut, "First Name").Change("Ada");
        Field(cut, "Last Name").Change("Lovelace");
        Field(cut, "Email").Change("ada@example.com");
        Field(cut, "Title").Change("3");
        Field(cut, "Action Flags").Change(true);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Save Successful", cut.Markup), Wait);
        var user = harness.Data.Users.Single(u => u.UserId == 5);
        // Title option "3" is stored as TitleId 3, and the checked Action Flags box becomes the
        // single notification.
        Assert.Equal(("Ada Lovelace", "ada@example.com", 3), (user.FullName, user.Email, user.TitleId));
        Assert.Equal([NotificationTypeEnum.ActionFlags], user.NotificationIds);

        cut = harness.Open("/systemUsers");
        cut.WaitForAssertion(() => Assert.Contains("Ada Lovelace", cut.Find("tbody").TextContent), Wait);

        // The capitalised route opens the same record that was just created.
        cut = harness.Open("/SystemUser/5");
        cut.WaitForAssertion(() => Assert.True(Field(cut, "Action Flags").HasAttribute("checked")), Wait);
        // Submitting unchanged shows "No Changes Detected." instead of saving.
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("No Changes Detected.", cut.Markup), Wait);
        Field(cut, "Last Name").Change("King");
        cut.Find("form").Submit();
        // Once the edit is saved, the unsaved marker disappears and the stored last name changes.
        cut.WaitForAssertion(() => Assert.DoesNotContain("Unsaved changes", cut.Markup), Wait);
        Assert.Equal("King", harness.Data.Users.Single(u => u.UserId == 5).LastName);

        // Ticking Is Deleted and submitting asks first. The primary button confirms and removes
        // user 5.
        Field(cut, "Is Deleted").Change(true);
        cut.Find("form").Submit();
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain(harness.Data.Users, u => u.UserId == 5), Wait);
    }

    [Fact]
    public void PasswordResetEmailIsSent()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/SystemUser/2");
        var resetButton = cut.WaitForElement("button.btn-outline-secondary", Wait);
        // Only the Save button carries access key S.
        Assert.Equal(["Save"], cut.FindAll("[accesskey=S]").Select(e => e.TextContent.Trim()));
        resetButton.Click();
        cut.WaitForAssertion(() => Assert.Contains("Email sent", cut.Markup), Wait);
        // Exactly one mail is recorded, to user 2's address.
        Assert.Equal(["sam.estimator@example.com"], harness.Data.PasswordResetEmails);
    }

    [Fact]
    public void EmptyRequiredFieldsShowTheirMessagesAndStoreNothing()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/SystemUser");
        Field(cut, "First Name").Change("Ada");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Last Name is required.", cut.Markup), Wait);
        Assert.Contains("Email is required.", cut.Markup);
        // First Name was filled, so only the other two messages appear, and the user count stays
        // at the seeded four.
        Assert.DoesNotContain("First Name is required.", cut.Markup);
        Assert.Equal(4, harness.Data.Users.Count);
    }
}
