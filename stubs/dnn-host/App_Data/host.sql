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
INSERT INTO TabModuleSettings VALUES (1, 'OfficerRoles', '2'), (1, 'MemberRoles', '3'), (2, 'OfficerRoles', '2'), (2, 'MemberRoles', '3'),
    (2, 'RosterDisplayType', 'GuildByLevelAll');

-- Seed of the module's data on the stand-in site: one roster with its characters (mains and alts), their
-- professions and stats, linked to both module instances; the member owns Brightwater and its alt
INSERT INTO IXNELIO_WGR_Rosters (roster_id, guild_name, guild_server, guild_region, guild_rank0, guild_rank1, guild_rank2, guild_rank3, guild_rank4)
VALUES (1, 'Stormwind Vanguard', 'Lightbringer', 1, 'Guild Leader', 'Officer', 'Veteran', 'Member', 'Initiate');

INSERT INTO IXNELIO_WGR_CharEntry (char_id, roster_id, char_server, char_guild, char_region, char_status, current_flag, char_name,
    char_race, char_gender, char_class, char_level, game_last_login, char_spec_num, char_spec, char_spec1, char_spec1_level,
    char_spec2, char_spec2_level, char_spec3, char_spec3_level, char_prof1, char_prof1_level, char_prof2, char_prof2_level,
    game_guild_rank, game_guild_notes, game_officer_notes, primary_char, alt_to_main,
    char_spec_active, char_spec2_primary_tree, char_spec2_top_tree, char_spec2_tree1_level, char_spec2_tree2_level, char_spec2_tree3_level)
VALUES
    (1, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Thorgrim', 'Dwarf', 'Male', 'Warrior', 80, '2026-12-09 21:00:00', 1, 'Arms', 'Arms', 51, 'Fury', 20, 'Protection', 0, 'Blacksmithing', 450, 'Mining', 450, 0, 'Raid leader', 'Backup main tank', 1, -1, 1, 'Protection', 3, 5, 3, 63),
    (2, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Elowen', 'Night Elf', 'Female', 'Druid', 80, '2026-12-08 20:00:00', 3, 'Restoration', 'Balance', 14, 'Feral Combat', 0, 'Restoration', 57, 'Herbalism', 450, 'Alchemy', 450, 1, 'Healing lead', 'Loot council', 1, -1, 1, 'Feral Combat', 2, 0, 56, 15),
    (3, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Brightwater', 'Human', 'Male', 'Mage', 80, '2026-12-07 19:00:00', 3, 'Frost', 'Arcane', 18, 'Fire', 0, 'Frost', 53, 'Tailoring', 450, 'Enchanting', 450, 2, 'Portals on request', 'Reliable', 1, -1, 1, '', -1, 0, 0, 0),
    (4, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Brightspark', 'Gnome', 'Female', 'Warlock', 72, '2026-12-01 18:00:00', 3, 'Destruction', 'Affliction', 0, 'Demonology', 13, 'Destruction', 58, 'Tailoring', 400, 'Enchanting', 410, 3, 'Alt of Brightwater', '', 0, 3, 1, '', -1, 0, 0, 0),
    (5, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Lumina', 'Draenei', 'Female', 'Priest', 80, '2026-12-09 22:00:00', 2, 'Holy', 'Discipline', 14, 'Holy', 57, 'Shadow Magic', 0, 'Tailoring', 450, 'Alchemy', 440, 2, '', '', 1, -1, 2, 'Shadow Magic', 3, 13, 0, 58),
    (6, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Stonefist', 'Dwarf', 'Male', 'Paladin', 80, '2026-11-30 18:00:00', 3, 'Retribution', 'Holy', 5, 'Protection', 11, 'Retribution', 55, 'Blacksmithing', 450, 'Mining', 450, 3, '', '', 1, -1, 1, '', -1, 0, 0, 0),
    (7, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Shadowstep', 'Human', 'Male', 'Rogue', 78, '2026-11-20 18:00:00', 2, 'Combat', 'Assassination', 15, 'Combat', 51, 'Subtlety', 5, 'Leatherworking', 430, 'Skinning', 430, 3, '', '', 1, -1, 1, '', -1, 0, 0, 0),
    (8, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Keeneye', 'Dwarf', 'Female', 'Hunter', 75, '2026-10-15 18:00:00', 2, 'Marksmanship', 'Beast Mastery', 7, 'Marksmanship', 57, 'Survival', 7, 'Leatherworking', 400, 'Skinning', 420, 4, '', '', 1, -1, 1, '', -1, 0, 0, 0),
    (9, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Stormcaller', 'Draenei', 'Male', 'Shaman', 80, '2026-12-09 23:00:00', 1, 'Elemental Combat', 'Elemental Combat', 57, 'Enhancement', 14, 'Restoration', 0, 'Jewelcrafting', 450, 'Mining', 450, 3, '', '', 1, -1, 1, '', -1, 0, 0, 0),
    (10, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Quickblade', 'Gnome', 'Male', 'Rogue', 45, '2026-09-01 18:00:00', 1, 'Assassination', 'Assassination', 31, 'Combat', 5, 'Subtlety', 0, 'Engineering', 225, 'Mining', 230, 4, 'Alt of Shadowstep', '', 0, 7, 1, '', -1, 0, 0, 0),
    (11, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Leafwhisper', 'Night Elf', 'Male', 'Druid', 62, '2026-12-05 18:00:00', 1, 'Balance', 'Balance', 41, 'Feral Combat', 12, 'Restoration', 0, 'Herbalism', 350, 'Inscription', 340, 4, '', '', 1, -1, 1, '', -1, 0, 0, 0),
    (12, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Emberheart', 'Human', 'Female', 'Mage', 38, '2026-12-02 18:00:00', 2, 'Fire', 'Arcane', 0, 'Fire', 29, 'Frost', 0, 'Tailoring', 200, 'Enchanting', 190, 4, 'Alt of Elowen', '', 0, 2, 1, '', -1, 0, 0, 0),
    (13, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Ironhide', 'Dwarf', 'Male', 'Warrior', 20, '2026-12-06 18:00:00', 3, 'Protection', 'Arms', 0, 'Fury', 0, 'Protection', 11, 'Mining', 100, 'Blacksmithing', 95, 4, 'Alt of Thorgrim', '', 0, 1, 1, '', -1, 0, 0, 0),
    (14, 1, 'Lightbringer', 'Stormwind Vanguard', 1, 1, 1, 'Sunflare', 'Draenei', 'Female', 'Paladin', 15, '2026-12-04 18:00:00', 1, 'Holy', 'Holy', 6, 'Protection', 0, 'Retribution', 0, 'Jewelcrafting', 60, 'Mining', 75, 4, '', '', 1, -1, 1, '', -1, 0, 0, 0);

-- Professions (stat type 3) of every character, from its two profession columns
INSERT INTO IXNELIO_WGR_CharEntryStat (char_id, stat_type, stat_group, stat_entry, stat_value_int)
SELECT char_id, 3, 'Professions', char_prof1, char_prof1_level FROM IXNELIO_WGR_CharEntry
UNION ALL SELECT char_id, 3, 'Professions', char_prof2, char_prof2_level FROM IXNELIO_WGR_CharEntry;

-- Thorgrim's and Brightwater's stats: bars (16), attributes (2), defense (10), melee (11), ranged (12), spell (13), arena (15)
INSERT INTO IXNELIO_WGR_CharEntryStat (char_id, stat_type, stat_group, stat_entry, stat_value_int, stat_value_dec, stat_value_str) VALUES
    (1, 16, 'Bars', 'HealthBarTotal', 28350, NULL, NULL), (1, 16, 'Bars', 'SecondBarTotal', 100, NULL, 'Rage'),
    (1, 2, 'Attributes', 'Strength', 1820, NULL, NULL), (1, 2, 'Attributes', 'Agility', 412, NULL, NULL),
    (1, 2, 'Attributes', 'Stamina', 1934, NULL, NULL), (1, 2, 'Attributes', 'Intellect', 41, NULL, NULL),
    (1, 2, 'Attributes', 'Spirit', 63, NULL, NULL), (1, 2, 'Attributes', 'Armor', 15230, NULL, NULL),
    (1, 10, 'Defense', 'Value', 452, 452, NULL), (1, 10, 'Dodge', 'Rating', 18, 11.5, NULL), (1, 10, 'Dodge', 'Percent', NULL, 11.5, NULL),
    (1, 10, 'Parry', 'Rating', 22, 13.25, NULL), (1, 10, 'Block', 'Rating', 30, 8.5, NULL), (1, 10, 'Block', 'Percent', NULL, 8.5, NULL),
    (1, 10, 'Resilience', 'Rating', 0, 0, NULL), (1, 10, 'Armor', 'Base', 15230, NULL, NULL),
    (1, 11, 'AttackPower', 'Base', 4215, NULL, NULL), (1, 11, 'CritChance', 'Rating', 184, 27.36, NULL),
    (1, 11, 'Expertise', 'Value', 26, NULL, NULL), (1, 11, 'HitRating', 'Value', 131, NULL, NULL),
    (1, 11, 'MainHand', 'HasteRating', 45, NULL, NULL), (1, 11, 'MainHand', 'Skill', 400, NULL, NULL),
    (1, 11, 'MainHand', 'Speed', NULL, 3.6, NULL), (1, 11, 'MainHand', 'Damage', NULL, 1105.5, NULL),
    (1, 11, 'Penetration', 'Penetration', 150, NULL, NULL),
    (1, 12, 'AttackPower', 'Base', 412, NULL, NULL), (1, 12, 'Weapon', 'Skill', 380, NULL, NULL),
    (1, 15, 'Team2v2', 'TeamName', NULL, NULL, 'Iron Wall'), (1, 15, 'Team2v2', 'TeamRanking', 0, NULL, NULL),
    (1, 15, 'Team2v2', 'PersonalRating', 1650, NULL, NULL), (1, 15, 'Team2v2', 'WinsGamesWeek', NULL, NULL, '5 / 10'),
    (1, 15, 'Team2v2', 'WinsGamesSeason', NULL, NULL, '40 / 75'),
    (3, 16, 'Bars', 'HealthBarTotal', 18420, NULL, NULL), (3, 16, 'Bars', 'SecondBarTotal', 24150, NULL, 'Mana'),
    (3, 2, 'Attributes', 'Strength', 48, NULL, NULL), (3, 2, 'Attributes', 'Agility', 55, NULL, NULL),
    (3, 2, 'Attributes', 'Stamina', 1210, NULL, NULL), (3, 2, 'Attributes', 'Intellect', 1290, NULL, NULL),
    (3, 2, 'Attributes', 'Spirit', 420, NULL, NULL), (3, 2, 'Attributes', 'Armor', 4100, NULL, NULL),
    (3, 13, 'Frost', 'DamageBonus', 2140, NULL, NULL), (3, 13, 'Frost', 'CritChance', NULL, 21.4, NULL),
    (3, 13, 'Fire', 'DamageBonus', 2010, NULL, NULL), (3, 13, 'Arcane', 'DamageBonus', 2010, NULL, NULL),
    (3, 13, 'HealingBonus', 'HealingBonus', 2010, NULL, NULL), (3, 13, 'HitRating', 'Value', 230, NULL, NULL),
    (3, 13, 'HasteRating', 'HasteRating', 310, NULL, NULL), (3, 13, 'CritRating', 'CritRating', 420, NULL, NULL),
    (3, 13, 'ManaRegen', 'WhileCasting', 310, NULL, NULL), (3, 13, 'ManaRegen', 'WhileNotCasting', 640, 640, NULL),
    (3, 13, 'SpellPenetration', 'SpellPenetration', 35, NULL, NULL),
    (3, 15, 'Team3v3', 'TeamName', NULL, NULL, 'Frostbite'), (3, 15, 'Team3v3', 'TeamRanking', 512, NULL, NULL),
    (3, 15, 'Team3v3', 'PersonalRating', 1810, NULL, NULL);

INSERT INTO IXNELIO_WGRDNN_RosterModules (module_id, portal_id, roster_id, can_load_lua) VALUES (1, 0, 1, 0), (2, 0, 1, 0);
INSERT INTO IXNELIO_WGRDNN_CharUsers (user_id, portal_id, char_id) VALUES (3, 0, 3), (3, 0, 4);
