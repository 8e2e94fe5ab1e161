-- Stand-in DNN host: the tables that DNN would keep (portal, users, roles, tabs, module instances, module settings),
-- the procedures that stubs/DotNetNuke calls, and the seed rows of the stand-in site.

CREATE TABLE Portals (
    PortalID INT NOT NULL PRIMARY KEY,
    PortalName VARCHAR(128) NOT NULL,
    AdministratorRoleID INT NOT NULL
);

CREATE TABLE Users (
    UserID INT NOT NULL PRIMARY KEY,
    PortalID INT NOT NULL,
    Username VARCHAR(100) NOT NULL,
    FirstName VARCHAR(50) NOT NULL,
    LastName VARCHAR(50) NOT NULL,
    DisplayName VARCHAR(128) NOT NULL,
    IsSuperUser INT NOT NULL DEFAULT 0
);

CREATE TABLE Roles (
    RoleID INT NOT NULL PRIMARY KEY,
    PortalID INT NOT NULL,
    RoleName VARCHAR(50) NOT NULL
);

CREATE TABLE UserRoles (
    UserID INT NOT NULL,
    RoleID INT NOT NULL,
    PRIMARY KEY (UserID, RoleID)
);

CREATE TABLE Tabs (
    TabID INT NOT NULL PRIMARY KEY,
    PortalID INT NOT NULL,
    TabName VARCHAR(50) NOT NULL
);

-- Module instances on tabs (DNN's Modules and TabModules in one)
CREATE TABLE TabModules (
    TabModuleID INT NOT NULL PRIMARY KEY,
    TabID INT NOT NULL,
    ModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    ModuleTitle VARCHAR(256) NOT NULL,
    ModuleOrder INT NOT NULL
);

CREATE TABLE TabModuleSettings (
    TabModuleID INT NOT NULL,
    SettingName VARCHAR(50) NOT NULL,
    SettingValue VARCHAR(2000) NOT NULL,
    PRIMARY KEY (TabModuleID, SettingName)
);

DELIMITER //

-- The portal of the tab, and the tab (the portal's first tab when the tab is not found)
CREATE PROCEDURE GetPortalSettings(IN p_TabID INT)
BEGIN
    SELECT p.PortalID, p.AdministratorRoleID, COALESCE(t.TabID, (SELECT MIN(TabID) FROM Tabs WHERE PortalID = p.PortalID)) AS TabID
    FROM Portals p LEFT JOIN Tabs t ON t.PortalID = p.PortalID AND t.TabID = p_TabID
    ORDER BY (t.TabID IS NULL), p.PortalID
    LIMIT 1;
END //

CREATE PROCEDURE GetUser(IN p_PortalID INT, IN p_UserID INT)
BEGIN
    SELECT UserID, Username, DisplayName, IsSuperUser FROM Users
    WHERE UserID = p_UserID AND (PortalID = p_PortalID OR IsSuperUser = 1);
END //

CREATE PROCEDURE GetUsers(IN p_PortalID INT)
BEGIN
    SELECT UserID, Username, DisplayName, IsSuperUser FROM Users
    WHERE PortalID = p_PortalID OR IsSuperUser = 1 ORDER BY UserID;
END //

CREATE PROCEDURE GetPortalRoles(IN p_PortalID INT)
BEGIN
    SELECT RoleID, PortalID, RoleName FROM Roles WHERE PortalID = p_PortalID ORDER BY RoleName;
END //

CREATE PROCEDURE GetRole(IN p_RoleID INT, IN p_PortalID INT)
BEGIN
    SELECT RoleID, PortalID, RoleName FROM Roles WHERE RoleID = p_RoleID AND PortalID = p_PortalID;
END //

CREATE PROCEDURE GetUserRole(IN p_UserID INT, IN p_RoleName VARCHAR(50))
BEGIN
    SELECT r.RoleID FROM UserRoles ur JOIN Roles r ON r.RoleID = ur.RoleID
    WHERE ur.UserID = p_UserID AND r.RoleName = p_RoleName;
END //

CREATE PROCEDURE GetTabModules(IN p_TabID INT)
BEGIN
    SELECT TabModuleID, TabID, ModuleID, PortalID, ModuleTitle FROM TabModules WHERE TabID = p_TabID ORDER BY ModuleOrder;
END //

CREATE PROCEDURE GetTabModuleSettings(IN p_TabModuleID INT)
BEGIN
    SELECT SettingName, SettingValue FROM TabModuleSettings WHERE TabModuleID = p_TabModuleID;
END //

CREATE PROCEDURE UpdateTabModuleSetting(IN p_TabModuleID INT, IN p_SettingName VARCHAR(50), IN p_SettingValue VARCHAR(2000))
BEGIN
    INSERT INTO TabModuleSettings (TabModuleID, SettingName, SettingValue) VALUES (p_TabModuleID, p_SettingName, p_SettingValue)
    ON DUPLICATE KEY UPDATE SettingValue = p_SettingValue;
END //

DELIMITER ;

-- Seed: portal 0 with its roles and users, one tab holding two instances of the module
INSERT INTO Portals VALUES (0, 'Guild Site', 0);
INSERT INTO Roles VALUES (0, 0, 'Administrators'), (1, 0, 'Registered Users'), (2, 0, 'Officers'), (3, 0, 'Members');
INSERT INTO Users VALUES
    (1, 0, 'admin', 'Site', 'Admin', 'Site Admin', 1),
    (2, 0, 'officer', 'Olga', 'Officer', 'Olga Officer', 0),
    (3, 0, 'member', 'Mark', 'Member', 'Mark Member', 0);
INSERT INTO UserRoles VALUES (1, 0), (1, 1), (2, 1), (2, 2), (3, 1), (3, 3);
INSERT INTO Tabs VALUES (1, 0, 'Guild Roster');
INSERT INTO TabModules VALUES (1, 1, 1, 0, 'Guild Roster', 1), (2, 1, 2, 0, 'Guild Roster by Level', 2);
INSERT INTO TabModuleSettings VALUES (1, 'OfficerRoles', '2'), (1, 'MemberRoles', '3'), (2, 'OfficerRoles', '2'), (2, 'MemberRoles', '3');
